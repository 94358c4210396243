// Stands in for the Unity engine's components: not the engine, only what the game's scripts call. No physics,
// rendering or sound is done here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject; it is destroyed with its object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool TryGetComponent<T>(out T component)
        {
            return gameObject.TryGetComponent(out component);
        }

        /// <summary>
        /// A field-by-field copy of this component for the copy of its object.
        /// </summary>
        internal virtual Component CopyFor(GameObject copy)
        {
            Component component = (Component)MemberwiseClone();
            component.gameObject = copy;
            return component;
        }
    }

    /// <summary>
    /// A script. The player loop sends it Awake, Start, Update and OnDestroy, and runs its coroutines.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs routine to its first yield at once; the player loop resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(this, routine);
        }

        /// <summary>
        /// Stops the coroutine that runs this very enumerator, if any.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            PlayerLoop.StopCoroutine(routine);
        }

        internal override Component CopyFor(GameObject copy)
        {
            MonoBehaviour behaviour = (MonoBehaviour)base.CopyFor(copy);
            behaviour.awoken = false;
            behaviour.started = false;
            return behaviour;
        }
    }

    /// <summary>
    /// Position, scale and the parent-child hierarchy. Positions are not composed through parents.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent is not null)
                {
                    _parent.children.Remove(this);
                }
                _parent = value;
                if (value is not null)
                {
                    value.children.Add(this);
                    gameObject.scene = value.gameObject.scene;
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class Collider2D : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// A box whose size the host sets; its bounds' extents are half of it.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        public Bounds bounds
        {
            get { return new Bounds(new Vector3(size.x / 2f, size.y / 2f, 0f)); }
        }
    }

    public enum CollisionDetectionMode2D
    {
        Discrete,
        Continuous
    }

    /// <summary>
    /// Keeps its velocity; no gravity and no collisions. A force changes the velocity by force times the
    /// frame's scaled time, for a mass of 1.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public CollisionDetectionMode2D collisionDetectionMode { get; set; }

        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
        }
    }

    /// <summary>
    /// Keeps the bools that scripts set; it plays no animation.
    /// </summary>
    public class Animator : Component
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return _bools.TryGetValue(name, out bool value) && value;
        }
    }

    /// <summary>
    /// Plays no sound: it says on the console what it would play.
    /// </summary>
    public class AudioSource : Component
    {
        public void Play()
        {
            Console.WriteLine("Sound: " + gameObject.name + " plays its AudioSource");
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
    }
}
