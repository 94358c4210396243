using System;
using System.IO;
using System.Linq;
using System.Threading;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one process-wide player: the tests take turns with it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Drives the example's scenes as a user does, and reads what they show.
    /// </summary>
    internal static class Play
    {
        /// <summary>
        /// A new player at its main menu; the static pause flag of an earlier test is cleared first.
        /// </summary>
        public static void Start(bool android = false)
        {
            // The player loop holds this pool thread as the engine holds its main thread; more pool threads
            // keep the timers of the scripts' Task.Delay from waiting for a free one.
            ThreadPool.SetMinThreads(16, 16);
            Pause.isPause = false;
            Host.Boot(android);
        }

        /// <summary>
        /// A new player in the Game scene and GameState, loaded through the navigation state machine.
        /// </summary>
        public static void StartGame()
        {
            Start();
            NavigationStateMachine.Instance.LoadSceneAndState((int)Scenes.Index.Game, States.GetState(States.Index.Game_Game));
            PlayerLoop.Run(0.2f);
        }

        /// <summary>
        /// Carries out a command; fails on any message that refuses it.
        /// </summary>
        public static void Do(string command)
        {
            Assert.Null(Host.Execute(command));
        }

        /// <summary>
        /// What the console showed while the action ran.
        /// </summary>
        public static string Console(Action action)
        {
            TextWriter before = System.Console.Out;
            StringWriter written = new StringWriter();
            System.Console.SetOut(written);
            try
            {
                action();
            }
            finally
            {
                System.Console.SetOut(before);
            }
            return written.ToString();
        }

        public static string State
        {
            get { return NavigationStateMachine.Instance.State.GetName(); }
        }

        public static Scenes.Index Scene
        {
            get { return (Scenes.Index)SceneManager.GetSceneAt(0).buildIndex; }
        }

        public static bool Shown(string panel)
        {
            return Object(panel, o => o.tag == GameScenes.PanelTag && o.activeInHierarchy) != null;
        }

        public static GameObject Object(string name, Func<GameObject, bool> match = null)
        {
            return PlayerLoop.Objects.FirstOrDefault(o => o.name == name && (match == null || match(o)));
        }

        /// <summary>
        /// A falling copy of the Game scene's drop prefab of that name, as DropsSpawn makes one.
        /// </summary>
        public static void Drop(string prefab)
        {
            UnityEngine.Object.Instantiate(Object(prefab));
        }

        /// <summary>
        /// Whether the host's status line says that, e.g. "coins 11" or "plant 2/3".
        /// </summary>
        public static bool Says(string part)
        {
            return (Host.Status() + " |").Contains("| " + part + " |");
        }

        public static int Count<T>()
        {
            return PlayerLoop.Objects.Count(o => o.GetComponent<T>() != null);
        }
    }
}
