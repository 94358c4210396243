// Stands in for the Unity engine's player loop: not the engine. It holds the live objects, sends the scripts
// their messages, runs coroutines and awaited continuations, and gives the host its hooks.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// One frame: the scene loads that are due, then Awake, Start, Update, coroutines, the continuations
    /// posted to the loop's SynchronizationContext, and the destroys that are due.
    /// </summary>
    public static class PlayerLoop
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Stopwatch _clock = new Stopwatch();
        private static LoopContext _context = new LoopContext();
        private static int _frame;

        /// <summary>
        /// False once Application.Quit has been called.
        /// </summary>
        public static bool Running { get; internal set; }

        /// <summary>
        /// For the host: the live objects, in the order they were made.
        /// </summary>
        public static GameObject[] Objects
        {
            get { return _objects.ToArray(); }
        }

        /// <summary>
        /// For the host: forgets all of an earlier run, takes the scenes in build order and loads build index
        /// 0 in the first frame, as a player starts.
        /// </summary>
        public static void Boot(IList<Action> buildScenes, RuntimePlatform platform)
        {
            _objects.ForEach(MarkDestroyed);
            _objects.Clear();
            _coroutines.Clear();
            _context = new LoopContext();
            _frame = 0;
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.Reset();
            Application.platform = platform;
            Running = true;
            SceneManager.Reset(buildScenes);
            SceneManager.LoadScene(0);
            _clock.Restart();
        }

        /// <summary>
        /// For the host: runs frames in real time for that many seconds, at least one, or until the
        /// application quits.
        /// </summary>
        public static void Run(float seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (Running)
            {
                Frame();
                Thread.Sleep(16);
                if (watch.Elapsed.TotalSeconds >= seconds)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// For the host: runs one frame, its time being the real time since the last one.
        /// </summary>
        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(_context);
            _frame++;
            Time.deltaTime = Math.Min((float)_clock.Elapsed.TotalSeconds, 1f / 3f) * Time.timeScale;
            Time.time += Time.deltaTime;
            _clock.Restart();

            SceneManager.RunPending();
            foreach (string message in new[] { "Awake", "Start", "Update" })
            {
                foreach (GameObject gameObject in Objects)
                {
                    // An object whose destroy is due gets no Start or Update: a copy that removes itself in
                    // its Awake never starts.
                    if (gameObject.activeInHierarchy && (message == "Awake" || gameObject.destroyAt > Time.time))
                    {
                        foreach (Component component in gameObject.components.ToArray())
                        {
                            if (component is MonoBehaviour behaviour)
                            {
                                Advance(behaviour, message);
                            }
                        }
                    }
                }
            }
            foreach (Coroutine coroutine in _coroutines.ToArray())
            {
                if (!coroutine.owner)
                {
                    _coroutines.Remove(coroutine);
                }
                else if (_coroutines.Contains(coroutine) && _frame > coroutine.frame && Time.time >= coroutine.resumeAt)
                {
                    Step(coroutine);
                }
            }
            _context.RunPending();
            foreach (GameObject gameObject in Objects)
            {
                if (gameObject.destroyAt <= Time.time && !gameObject.destroyed)
                {
                    DestroyNow(gameObject);
                }
            }
            Input.EndFrame();
        }

        /// <summary>
        /// Awake once, Start once after Awake, Update after Start.
        /// </summary>
        private static void Advance(MonoBehaviour behaviour, string message)
        {
            bool due = message == "Awake" ? !behaviour.awoken
                : message == "Start" ? behaviour.awoken && !behaviour.started
                : behaviour.started;
            if (due)
            {
                behaviour.awoken = true;
                behaviour.started |= message == "Start";
                Send(behaviour, message, null);
            }
        }

        internal static void Register(GameObject gameObject)
        {
            gameObject.scene = SceneManager.CurrentHandle;
            _objects.Add(gameObject);
        }

        /// <summary>
        /// Destroys the object and its children at once; OnDestroy runs on each script that has woken.
        /// </summary>
        internal static void DestroyNow(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    Send(behaviour, "OnDestroy", null);
                }
            }
            gameObject.transform.parent = null;
            MarkDestroyed(gameObject);
            _objects.Remove(gameObject);
        }

        private static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(component => component.destroyed = true);
        }

        /// <summary>
        /// Calls the script's method of that name, found on its type or base types at any access level, with
        /// value when it takes one argument. An exception goes to the console, and the loop goes on.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, object value)
        {
            Type type = behaviour.GetType();
            if (!_messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type current = type; current != null && method == null; current = current.BaseType)
                {
                    method = current.GetMethod(message, BindingFlags.Instance | BindingFlags.Public
                        | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                }
                _messages[(type, message)] = method;
            }
            if (method == null || behaviour.destroyed)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException exception)
            {
                Report(exception.InnerException);
            }
        }

        private static void Report(Exception exception)
        {
            Debug.LogError(exception.GetType().Name + ": " + exception.Message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            _coroutines.RemoveAll(coroutine => coroutine.routine == routine);
        }

        /// <summary>
        /// Runs the coroutine to its next yield: null waits a frame, WaitForSeconds waits game time.
        /// </summary>
        private static void Step(Coroutine coroutine)
        {
            bool more = false;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception exception)
            {
                Report(exception);
            }
            if (!more)
            {
                _coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = _frame;
            coroutine.resumeAt = Time.time + (coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        /// <summary>
        /// The loop's context: every await in the scripts resumes in a frame, on the loop's thread.
        /// </summary>
        private sealed class LoopContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback, object)> _posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                _posted.Enqueue((callback, state));
            }

            public void RunPending()
            {
                for (int count = _posted.Count; count > 0 && _posted.TryDequeue(out var posted); count--)
                {
                    try
                    {
                        posted.Item1(posted.Item2);
                    }
                    catch (Exception exception)
                    {
                        Report(exception);
                    }
                }
            }
        }
    }
}
