/*
 * Builds each scene of the game in code: every entry of the build order creates GameObjects,
 * attaches components and fills their private fields through reflection. The menu scene makes one
 * manager object, then one tagged holder per state whose ContainerSwitch lists a single panel,
 * with buttons wired to that panel's controller. The game scene adds the HUD, pause and game-over
 * panels, the player and bucket, drop prefabs under an inactive holder for the spawner, the plant
 * stages, the life system and the transition video. Child, Switch, Button and Drop each make a
 * named child under a parent and return it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Video;

namespace Example
{
    /// <summary>
    /// The game's scenes in build order, as Scenes.Index numbers them, each as code that makes its objects as
    /// the engine's scene files would. Prefabs sit under an inactive holder, so they never run by themselves.
    /// </summary>
    public static class GameScenes
    {
        /// <summary>
        /// The tag of the panels that the status line lists when they are shown.
        /// </summary>
        public const string PanelTag = "Panel";

        /// <summary>
        /// The position in this list is the build index that SceneManager.LoadScene receives, and
        /// Host.Status turns that index back into a name through Scenes.Index, so this order must
        /// match that enum.
        /// </summary>
        public static readonly IList<Action> BuildOrder = new Action[] { MainMenu, Game, Loading };

        private static void MainMenu()
        {
            GameObject manager = new GameObject("Manager");
            manager.AddComponent<NavigationStateMachine>();
            manager.AddComponent<SceneChangerManager>();

            // The state path is both the holder's name and its tag; the returned panel carries
            // PanelTag, so Host counts it as shown while it is active in the hierarchy.
            GameObject intro = Switch("States/MainMenu/Intro", "Intro");
            Menu_MainMenu_Controller menu = intro.AddComponent<Menu_MainMenu_Controller>();
            Button(intro, "Play", menu.OnPlayClick);
            Button(intro, "Credits", menu.OnCreditsClick);
            Button(intro, "Exit", menu.OnExitClick);

            GameObject credits = Switch("States/MainMenu/Credits", "Credits");
            Button(credits, "Back", credits.AddComponent<Menu_CreditsController>().OnBackClick);

            // Options and the menu's Transition get a holder and a panel but no controller or
            // buttons.
            Switch("States/MainMenu/Options", "Options");
            Switch("States/MainMenu/Transition", "Loading");
        }

        private static void Game()
        {
            GameObject hud = Switch("States/Game/Game", "HUD");
            Button(hud, "Pause", hud.AddComponent<Game_GameController>().OnPauseClick);
            // CoinText and Lives are made here so the coin and life systems below can be handed
            // them.
            TextMeshProUGUI coinText = Child(hud, "CoinText").AddComponent<TextMeshProUGUI>();
            GameObject lives = Child(hud, "Lives");

            GameObject pause = Switch("States/Game/Pause", "Pause");
            Game_PauseController pauseMenu = pause.AddComponent<Game_PauseController>();
            Button(pause, "Continue", pauseMenu.OnContinueClick);
            Button(pause, "Restart", pauseMenu.OnRestartClick);
            Button(pause, "Quit", pauseMenu.OnQuitClick);

            GameObject gameOver = Switch("States/Game/GameOver", "GameOver");
            // The game-over panel has its own Game_PauseController, and only Restart and Quit are
            // wired to it.
            Game_PauseController gameOverMenu = gameOver.AddComponent<Game_PauseController>();
            Button(gameOver, "Restart", gameOverMenu.OnRestartClick);
            Button(gameOver, "Quit", gameOverMenu.OnQuitClick);

            Switch("States/Game/Transition", "Transition");

            // Host.Status reads this object's Rigidbody2D velocity x, its Animator's Moving bool
            // and the sign of its localScale x.
            GameObject player = new GameObject("Player");
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<Animator>();
            player.AddComponent<PlayerMove>();
            // Host.Catch finds the bucket by its BucketCatch and sends OnTriggerEnter2D both to it
            // and to the drop.
            GameObject bucket = Child(player, "Bucket");
            bucket.AddComponent<BoxCollider2D>();
            bucket.AddComponent<BucketCatch>();

            GameObject prefabs = new GameObject("Prefabs");
            // Children of an inactive holder are not active in the hierarchy, so the frame sends
            // them no Awake, Start or Update, and SendMessage skips them. A copy made by
            // Instantiate keeps each object's own active flag, which is true here.
            prefabs.SetActive(false);
            // The int goes into the named private field of the drop's script: good and big differ
            // only by a _coins of 1 against 10, and bad holds 1 in _lifes.
            GameObject good = Drop<GoodDrop>(prefabs, "good", "_coins", 1);
            GameObject big = Drop<GoodDrop>(prefabs, "big", "_coins", 10);
            GameObject bad = Drop<BadDrops>(prefabs, "bad", "_lifes", 1);
            GameObject lifeIcon = Child(prefabs, "LifeIcon");
            lifeIcon.AddComponent<SpriteRenderer>();

            GameObject spawner = new GameObject("Spawner");
            // At y 6 with a 16 by 1 box, the collider's bounds have extents of 8 by 0.5, since
            // BoxCollider2D.bounds halves the size.
            spawner.transform.position = new Vector3(0f, 6f, 0f);
            spawner.AddComponent<BoxCollider2D>().size = new Vector2(16f, 1f);
            Set(spawner.AddComponent<DropsSpawn>(), "_spawnList", new List<GameObject> { good, big, bad });

            GameObject plant = new GameObject("Plant");
            List<GameObject> stages = new List<GameObject>();
            // Makes Stage1 to Stage3; Host.Status prints the first Stage with its own flag on as
            // its number over 3, so that 3 must match this loop's bound.
            for (int stage = 1; stage <= 3; stage++)
            {
                GameObject stageObject = Child(plant, "Stage" + stage);
                stageObject.AddComponent<SpriteRenderer>();
                stages.Add(stageObject);
            }
            CoinSystem coinSystem = plant.AddComponent<CoinSystem>();
            Set(coinSystem, "_coinText", coinText);
            Set(coinSystem, "_seedLevels", stages);

            // The life system gets the Lives transform, whose active children Host.Status counts,
            // and the LifeIcon prefab from the inactive holder.
            LifeSystem lifeSystem = new GameObject("LifeSystem").AddComponent<LifeSystem>();
            Set(lifeSystem, "_lifesContainer", lives.transform);
            Set(lifeSystem, "_lifePrefab", lifeIcon);

            new GameObject("PauseInput").AddComponent<Pause>();

            GameObject video = Child(new GameObject("TransitionVideoParent"), "TransitionVideo");
            // The VideoPlayer's length is set to 2 seconds.
            video.AddComponent<VideoPlayer>().length = 2.0;
            video.AddComponent<TransitionKiller>();
        }

        /// <summary>
        /// The Loading scene creates no objects.
        /// </summary>
        private static void Loading()
        {
        }

        /// <summary>
        /// Sets a serialized private field, as the engine's loader does.
        /// </summary>
        public static void Set(object target, string field, object value)
        {
            // Only instance fields that are not public and are found on the target's runtime type
            // are found. For an unknown name GetField returns null and SetValue then throws; a
            // value that cannot be assigned to the field's type also throws.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            // The Transform parent setter adds the child to the parent's list and gives it the
            // parent's scene handle.
            child.transform.parent = parent.transform;
            return child;
        }

        /// <summary>
        /// An object with that tag and a ContainerSwitch over one panel; returns the panel.
        /// </summary>
        private static GameObject Switch(string tag, string panelName)
        {
            GameObject holder = new GameObject(tag);
            holder.tag = tag;
            GameObject panel = Child(holder, panelName);
            panel.tag = PanelTag;
            // Each ContainerSwitch lists exactly one panel, the one returned.
            Set(holder.AddComponent<ContainerSwitch>(), "_containers", new List<GameObject> { panel });
            return panel;
        }

        private static void Button(GameObject panel, string name, Action onClick)
        {
            GameObject button = Child(panel, name);
            // Host.Click calls OnPointerDown on each IPointerDownHandler of the button before
            // onClick, so any such component added here hears the press first.
            button.AddComponent<AudioSource>();
            button.AddComponent<ButtonSound>();
            button.AddComponent<Button>().onClick = onClick;
        }

        /// <summary>
        /// T must be a MonoBehaviour with a parameterless constructor. value is boxed as an int, so
        /// the named field must be an int.
        /// </summary>
        private static GameObject Drop<T>(GameObject holder, string name, string field, int value) where T : MonoBehaviour, new()
        {
            GameObject drop = Child(holder, name);
            drop.AddComponent<SpriteRenderer>();
            drop.AddComponent<BoxCollider2D>();
            Set(drop.AddComponent<T>(), field, value);
            return drop;
        }
    }

    /// <summary>
    /// A clickable button. The engine's UI button is not part of the stand-in, so the scene wires each
    /// button's click to its controller's handler here.
    /// </summary>
    public class Button : MonoBehaviour
    {
        /// <summary>
        /// Host.Click invokes this delegate directly; GameScenes.Button sets one on each button it
        /// makes.
        /// </summary>
        public Action onClick;
    }
}
