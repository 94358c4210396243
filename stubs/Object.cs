// Stands in for the Unity engine (UnityEngine.Object): not the engine, only what the game's scripts call.
namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object converts to false and compares equal to null, as in
    /// the engine.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Removes a GameObject, with its children, once t seconds of game time have passed, at the end
        /// of that frame; OnDestroy runs then.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            GameObject gameObject = obj as GameObject;
            if (!gameObject)
            {
                return;
            }
            float due = Time.time + t;
            if (due < gameObject.destroyAt)
            {
                gameObject.destroyAt = due;
            }
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// A copy of original with copies of its components and children, named as the engine names it.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Clone(parent);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Keeps the whole GameObject of target across Single scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject;
            if (target is Component component)
            {
                gameObject = component.gameObject;
            }
            gameObject.scene = SceneManagement.SceneManager.KeptScene;
        }
    }
}
