// Stand-in for the Unity engine (UnityEngine.GameObject): no rendering; holds components and the active state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static GameObject s_adding;
        internal readonly List<Component> m_components = new List<Component>();
        internal readonly RectTransform m_transform;
        internal bool m_activeSelf = true;
        /// <summary>
        /// An asset (a loaded prefab or a clone being built) is outside the scene: never active, never updated.
        /// </summary>
        internal bool m_asset;

        public GameObject(string name) : this(name, false) => World.s_roots.Add(m_transform);

        public GameObject(string name, params Type[] components) : this(name) => Array.ForEach(components, t => AddComponent(t));

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_asset = asset;
            // Every object gets a RectTransform here, even outside a canvas; Unity gives a new
            // GameObject a plain Transform.
            m_transform = (RectTransform)Add(typeof(RectTransform));
        }

        public Transform transform => m_transform;
        public bool activeSelf => m_activeSelf;
        /// <summary>
        /// A destroyed object reads as inactive here, whereas Unity throws a
        /// MissingReferenceException when a destroyed GameObject is used.
        /// </summary>
        public bool activeInHierarchy => !m_destroyed && m_activeSelf && (m_transform.m_parent == null ? !m_asset : m_transform.m_parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            bool was = activeInHierarchy;
            m_activeSelf = value;
            World.ActiveChanged(this, was);
        }

        internal Component Add(Type type)
        {
            var saved = s_adding;
            s_adding = this;
            try { m_components.Add((Component)Activator.CreateInstance(type, true)); } finally { s_adding = saved; }
            return m_components[m_components.Count - 1];
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return m_transform;
            var c = Add(componentType);
            World.Enable(c);
            return c;
        }

        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => m_components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => m_components.OfType<T>().ToArray();
    }
}
