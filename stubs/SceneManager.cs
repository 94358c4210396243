// Stands in for the Unity engine's scene manager (UnityEngine.SceneManagement): not the engine, only what the
// game's scripts call, plus the host's hook that gives the scenes in build order.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// A loaded scene, or a handle to a build index that is not loaded.
    /// </summary>
    public struct Scene
    {
        internal int handle;

        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// Loads the host's scenes by build index. A load or unload is carried out at the start of the next frame;
    /// a Single load first destroys every object that DontDestroyOnLoad does not keep.
    /// </summary>
    public static class SceneManager
    {
        internal const int KeptScene = -1;

        private static readonly List<Scene> _loaded = new List<Scene>();
        private static readonly List<Action> _pending = new List<Action>();
        private static IList<Action> _buildScenes = new List<Action>();
        private static int _lastHandle;

        /// <summary>
        /// The scene whose objects are being made, else the active scene: new objects belong to it.
        /// </summary>
        internal static int CurrentHandle { get; private set; }

        public static int sceneCount
        {
            get { return _loaded.Count; }
        }

        public static Scene GetSceneAt(int index)
        {
            return _loaded[index];
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (Scene scene in _loaded)
            {
                if (scene.buildIndex == buildIndex)
                {
                    return scene;
                }
            }
            return new Scene { buildIndex = buildIndex };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            Action build = _buildScenes[sceneBuildIndex];
            AsyncOperation operation = new AsyncOperation();
            _pending.Add(() =>
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (GameObject gameObject in PlayerLoop.Objects)
                    {
                        if (gameObject.scene != KeptScene && gameObject.transform.parent is null)
                        {
                            PlayerLoop.DestroyNow(gameObject);
                        }
                    }
                    _loaded.Clear();
                }
                Scene scene = new Scene { handle = ++_lastHandle, buildIndex = sceneBuildIndex };
                _loaded.Add(scene);
                CurrentHandle = scene.handle;
                build();
                CurrentHandle = _loaded[0].handle;
                Finish(operation);
            });
            return operation;
        }

        /// <summary>
        /// Unloads the last loaded scene with that build index and destroys its objects; null when none is
        /// loaded.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            int index = _loaded.FindLastIndex(scene => scene.buildIndex == sceneBuildIndex);
            if (index < 0)
            {
                return null;
            }
            int handle = _loaded[index].handle;
            AsyncOperation operation = new AsyncOperation();
            _pending.Add(() =>
            {
                foreach (GameObject gameObject in PlayerLoop.Objects)
                {
                    if (gameObject.scene == handle && gameObject.transform.parent is null)
                    {
                        PlayerLoop.DestroyNow(gameObject);
                    }
                }
                _loaded.RemoveAll(scene => scene.handle == handle);
                CurrentHandle = _loaded.Count > 0 ? _loaded[0].handle : 0;
                Finish(operation);
            });
            return operation;
        }

        private static void Finish(AsyncOperation operation)
        {
            operation.progress = 1f;
            operation.isDone = true;
        }

        /// <summary>
        /// Carries out the loads and unloads asked for before this frame.
        /// </summary>
        internal static void RunPending()
        {
            Action[] due = _pending.ToArray();
            _pending.Clear();
            foreach (Action action in due)
            {
                action();
            }
        }

        internal static void Reset(IList<Action> buildScenes)
        {
            _buildScenes = buildScenes;
            _loaded.Clear();
            _pending.Clear();
            CurrentHandle = 0;
        }
    }
}
