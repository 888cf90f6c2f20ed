// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's null rules, Destroy and Instantiate.
namespace UnityEngine
{
    public class Object
    {
        static int s_lastId;
        int m_id = ++s_lastId;
        string m_name;
        internal bool m_destroyed;

        public string name
        {
            get { var c = this as Component; return c != null ? c.gameObject.name : m_name; }
            set { var c = this as Component; if (c != null) c.gameObject.name = value; else m_name = value; }
        }

        public override bool Equals(object other) => other is Object ? this == (Object)other : other == null && !this;

        public override int GetHashCode() => m_id;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj) => World.Destroy(obj);

        /// <summary>
        /// Empty here; Unity marks the target to survive scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in World.Objects())
            {
                var found = go as T ?? go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)World.Clone(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)World.Clone(original, parent, worldPositionStays);
    }
}
