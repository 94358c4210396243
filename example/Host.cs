/*
 * Drives the game from text. Boot loads the build order and runs frames until a panel shows.
 * Execute splits one command line and hands it to a handler that acts on the live objects, and
 * Status reads back a one-line summary. Click and catch call the scripts' handlers at once,
 * without running a frame; key and wait advance the player loop; axis only sets input that later
 * frames read. Every lookup goes through Find, which takes the first matching live object in
 * creation order.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The engine's part as host: boots the scenes, carries out the typed commands and tells the game's status.
    /// </summary>
    public static class Host
    {
        public const string Commands = "click NAME, key NAME, axis VALUE, catch NAME, wait SECONDS";

        /// <summary>
        /// Starts the player and lets it run until its first screen shows, or for 5 s at most, as a user
        /// waits for the menu before clicking.
        /// </summary>
        public static void Boot(bool android)
        {
            PlayerLoop.Boot(GameScenes.BuildOrder, android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer);
            // Each Run(0f) runs one frame and then sleeps 16 ms, so 300 passes take about 5 s. The
            // loop stops earlier once Application.Quit clears Running or any panel is shown.
            for (int frame = 0; frame < 300 && PlayerLoop.Running && Find(IsShownPanel) == null; frame++)
            {
                PlayerLoop.Run(0f);
            }
        }

        private static bool IsShownPanel(GameObject gameObject)
        {
            // A panel whose own flag is on still does not count while its holder or another
            // ancestor is inactive.
            return gameObject.tag == GameScenes.PanelTag && gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Carries out one command line; returns what it has to say, else null.
        /// </summary>
        public static string Execute(string line)
        {
            // Splits into at most two parts, so "click Play" gives the command "click" and the
            // argument "Play". An empty line gives no words and falls through to the default case.
            // Command names are case-sensitive.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                switch (words.Length > 0 ? words[0] : "")
                {
                    case "click":
                        return Click(argument);
                    case "key":
                        return Key(argument);
                    case "axis":
                        return Axis(argument);
                    case "catch":
                        return Catch(argument);
                    case "wait":
                        return Wait(argument);
                    default:
                        return "Unknown command: " + line.Trim() + " (commands: " + Commands + ")";
                }
            }
            catch (Exception exception)
            {
                // Any exception thrown by a handler becomes a reply line, so the caller's loop
                // keeps running.
                return "Error: " + exception.GetType().Name + ": " + exception.Message;
            }
        }

        /// <summary>
        /// Pointer down, then click, on the shown button of that name.
        /// </summary>
        private static string Click(string name)
        {
            // Only buttons active in the hierarchy count, so "Restart" reaches whichever of the
            // pause or game-over panels is shown; if both are shown, the one made first wins.
            GameObject button = Find(o => o.name == name && o.activeInHierarchy && o.GetComponent<Button>() != null);
            if (button == null)
            {
                return "No button " + name + " is shown.";
            }
            // Each handler gets its own new PointerEventData.
            foreach (IPointerDownHandler handler in button.GetComponents<IPointerDownHandler>())
            {
                handler.OnPointerDown(new PointerEventData());
            }
            button.GetComponent<Button>().onClick();
            return null;
        }

        /// <summary>
        /// Presses the key for one frame, then releases it for the next.
        /// </summary>
        private static string Key(string name)
        {
            // Parsing ignores case, so "space" works. IsDefined rejects numbers such as "9999",
            // which parse to undefined values, and None is refused.
            if (!Enum.TryParse(name, true, out KeyCode key) || !Enum.IsDefined(key) || key == KeyCode.None)
            {
                return "Unknown key: " + name + " (keys: Space, Escape)";
            }
            // Two frames run: in the first the key is held down, and in the second it has been
            // released.
            Input.PressKey(key);
            PlayerLoop.Frame();
            Input.ReleaseKey(key);
            PlayerLoop.Frame();
            return null;
        }

        private static string Axis(string value)
        {
            if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float axis))
            {
                return "Not a number: " + value;
            }
            // The value stays set until another axis command, and it takes effect in the frames
            // that follow.
            Input.SetAxis("Horizontal", axis);
            return null;
        }

        /// <summary>
        /// The bucket touches one falling drop made from that prefab.
        /// </summary>
        private static string Catch(string name)
        {
            // Copies made by Instantiate are named after the prefab plus "(Clone)". A drop whose
            // collider is turned off does not count.
            GameObject drop = Find(o => o.name == name + "(Clone)" && o.activeInHierarchy
                && o.TryGetComponent(out Collider2D collider) && collider.enabled);
            if (drop == null)
            {
                return "No " + name + " drop is falling.";
            }
            GameObject bucket = Find(o => o.GetComponent<BucketCatch>() != null);
            // The drop hears the touch first, then the bucket; SendMessage does nothing for an
            // object that is not active in the hierarchy.
            drop.SendMessage("OnTriggerEnter2D", bucket.GetComponent<Collider2D>());
            bucket.SendMessage("OnTriggerEnter2D", drop.GetComponent<Collider2D>());
            return null;
        }

        private static string Wait(string value)
        {
            if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                return "Not a number: " + value;
            }
            // These are real-time seconds. Game time advances by the frame's delta times
            // timeScale, so at timeScale 0 timed coroutines and timed destroys do not move on.
            PlayerLoop.Run(seconds);
            return null;
        }

        /// <summary>
        /// One line: the state, the main scene, timeScale, the panels shown, the coin text, the life icons
        /// shown, the plant stage shown, the drops falling, and the player's velocity x, facing and Moving.
        /// </summary>
        public static string Status()
        {
            CultureInfo invariant = CultureInfo.InvariantCulture;
            // A destroyed instance converts to false and counts as no state.
            State state = NavigationStateMachine.Instance ? NavigationStateMachine.Instance.State : null;
            // Only the scene at index 0 is reported.
            string scene = SceneManager.sceneCount > 0
                ? Scenes.GetIndexName((Scenes.Index)SceneManager.GetSceneAt(0).buildIndex) : "none";
            GameObject[] shown = PlayerLoop.Objects.Where(o => o.activeInHierarchy).ToArray();
            string panels = string.Join(",", shown.Where(IsShownPanel).Select(o => o.name));
            GameObject coinText = Find(o => o.name == "CoinText");
            GameObject lives = Find(o => o.name == "Lives");
            // Checks the object's own flag, not its hierarchy, and takes the first Stage found.
            GameObject stage = Find(o => o.name.StartsWith("Stage") && o.activeSelf);
            // Counts drops that are active in the hierarchy with their collider enabled, so
            // prefabs under the inactive holder never count.
            int drops = shown.Count(o => (o.GetComponent<GoodDrop>() != null || o.GetComponent<BadDrops>() != null)
                && o.GetComponent<Collider2D>().enabled);
            GameObject player = Find(o => o.name == "Player");
            string playerStatus = "-";
            if (player != null)
            {
                // For example, a velocity x of -3 with a negative scale x prints "vx -3.00, facing
                // left".
                playerStatus = "vx " + player.GetComponent<Rigidbody2D>().velocity.x.ToString("0.00", invariant)
                    + ", facing " + (player.transform.localScale.x < 0 ? "left" : "right")
                    + ", Moving " + (player.GetComponent<Animator>().GetBool("Moving") ? "on" : "off");
            }
            return "status: state " + (state == null ? "none" : state.GetName())
                + " | scene " + scene
                + " | timeScale " + Time.timeScale.ToString(invariant)
                + " | panels " + (panels.Length == 0 ? "none" : panels)
                + " | coins " + (coinText == null ? "-" : coinText.GetComponent<TextMeshProUGUI>().text)
                + " | lives " + (lives == null ? "-" : Enumerable.Range(0, lives.transform.childCount)
                    .Count(i => lives.transform.GetChild(i).gameObject.activeSelf).ToString(invariant))
                + " | plant " + (stage == null ? "-" : stage.name.Substring("Stage".Length) + "/3")
                + " | drops " + drops
                + " | player " + playerStatus;
        }

        private static GameObject Find(Func<GameObject, bool> match)
        {
            // Objects is a fresh array, so match may create or destroy objects without disturbing
            // the search.
            return PlayerLoop.Objects.FirstOrDefault(match);
        }
    }
}
