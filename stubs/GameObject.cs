// Stands in for the Unity engine (UnityEngine.GameObject): not the engine, only what the game's scripts
// call, plus the host's hooks for building scenes.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object of a scene: a name, a tag, an active flag, a Transform and its components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal int scene;
        internal float destroyAt = float.PositiveInfinity;
        private bool _activeSelf = true;

        public string tag = "Untagged";

        public Transform transform { get; }

        /// <summary>
        /// A new root object in the scene that is being built, else in the active scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.Register(this);
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            _activeSelf = value;
        }

        /// <summary>
        /// For the host: adds a component, as the engine's scene loader does.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The first component of type T or of a subtype of it, else null.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// For the host: every component of type T, as the event system hands a click to each handler.
        /// </summary>
        public List<T> GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            return found;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        /// <summary>
        /// The first live object, active in the hierarchy, with that tag; else null.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject gameObject in PlayerLoop.Objects)
            {
                if (gameObject.tag == tag && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the method of that name on every MonoBehaviour of this object, with value when the method
        /// takes one argument. An object not active in the hierarchy gets no message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    PlayerLoop.Send(behaviour, methodName, value);
                }
            }
        }

        /// <summary>
        /// A copy of this object, its components and its children, under parent.
        /// </summary>
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy._activeSelf = _activeSelf;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.parent = parent;
            foreach (Component component in components)
            {
                if (!(component is Transform))
                {
                    copy.components.Add(component.CopyFor(copy));
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }
}
