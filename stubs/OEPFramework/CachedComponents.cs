// Stand-in for OEPFramework (CachedComponents): a GameObject's components, looked up once and kept.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OEPFramework
{
    public class CachedComponents
    {
        private readonly Dictionary<Type, Component> m_components = new Dictionary<Type, Component>();

        public GameObject gameObject { get; private set; }
        public Transform transform => gameObject.transform;

        public CachedComponents(GameObject go)
        {
            gameObject = go;
        }

        public T Get<T>() where T : Component
        {
            Component component;
            if (!m_components.TryGetValue(typeof(T), out component) || !component)
                m_components[typeof(T)] = component = gameObject.GetComponent<T>();
            return (T)component;
        }
    }
}
