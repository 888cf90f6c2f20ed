// Stand-in for the Unity engine (UnityEngine.Transform): the hierarchy; world values ignore parent rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalEulerAngles;
        [SerializeField] Vector3 m_LocalScale = new Vector3(1, 1, 1);

        protected Transform() { }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalEulerAngles; set => m_LocalEulerAngles = value; }

        public Vector3 position
        {
            get => m_parent != null ? m_parent.position + m_LocalPosition : m_LocalPosition;
            set => m_LocalPosition = m_parent != null ? value - m_parent.position : value;
        }

        public Transform parent => m_parent;

        internal List<Transform> Siblings() => m_parent != null ? m_parent.m_children : gameObject.m_asset ? new List<Transform>() : World.s_roots;

        internal void Attach(Transform parent)
        {
            m_parent = parent;
            Siblings().Add(this);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_parent)) return;
            var world = position;
            bool was = gameObject.activeInHierarchy;
            Siblings().Remove(this);
            Attach(parent);
            // Only the world position is kept here; Unity's worldPositionStays also keeps world
            // rotation and scale.
            if (worldPositionStays) position = world;
            World.ActiveChanged(gameObject, was);
        }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.m_children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }
}
