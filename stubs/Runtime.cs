// Stands in for the Unity engine's runtime services (time, input, application, cursor, screen, console):
// not the engine, only what the game's scripts call, plus the host's hooks for input.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The game clock: each frame adds its real time, scaled by timeScale.
    /// </summary>
    public static class Time
    {
        internal static float time;
        internal static float deltaTime;

        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>
    /// A key is down, or up, only in the frame after the host pressed, or released, it. The host holds the
    /// axes' values.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _up = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return _up.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return _axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        /// <summary>
        /// For the host: the key goes down in the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            _down.Add(key);
        }

        /// <summary>
        /// For the host: the key comes up in the next frame.
        /// </summary>
        public static void ReleaseKey(KeyCode key)
        {
            _up.Add(key);
        }

        /// <summary>
        /// For the host: the axis holds value until it is set again.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            _axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            _down.Clear();
            _up.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            _axes.Clear();
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// A desktop player unless the host boots the Android build.
        /// </summary>
        public static RuntimePlatform platform { get; internal set; }

        /// <summary>
        /// Says so on the console and ends the player loop.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit: the player quits");
            PlayerLoop.Running = false;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }

        public static bool visible { get; set; } = true;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Yielded by a coroutine: it resumes once that many seconds of game time have passed.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine: its enumerator and when it may go on.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal float resumeAt;
        internal int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    /// <summary>
    /// A scene load or unload that finishes in a later frame.
    /// </summary>
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }
    }
}
