// Stand-in for the Unity engine (UnityEngine.GameObject): no rendering; holds components and the active state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal static GameObject s_adding;
    internal readonly List<Component> m_components = new List<Component>();
    internal readonly RectTransform m_transform;
    internal bool m_activeSelf = true;
    // An asset (a loaded prefab or a clone being built) is outside the scene: never active, never updated.
    internal bool m_asset;

    public GameObject() : this("New Game Object") { }

    public GameObject(string name) : this(name, false) => World.s_roots.Add(m_transform);

    public GameObject(string name, params Type[] components) : this(name) => Array.ForEach(components, t => AddComponent(t));

    internal GameObject(string name, bool asset)
    {
        this.name = name;
        m_asset = asset;
        m_transform = (RectTransform)Add(typeof(RectTransform));
    }

    public Transform transform => m_transform;
    public bool activeSelf => m_activeSelf;
    public bool activeInHierarchy => !m_destroyed && m_activeSelf && (m_transform.m_parent == null ? !m_asset : m_transform.m_parent.gameObject.activeInHierarchy);
    public GameObject gameObject => this;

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

    public Component AddComponent(Type componentType)
    {
        foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            foreach (var t in r.m_types)
                if (GetComponent(t) == null) AddComponent(t);
        if (typeof(Transform).IsAssignableFrom(componentType)) return m_transform;
        var c = Add(componentType);
        World.Enable(c);
        return c;
    }

    public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

    public Component GetComponent(Type type) => m_components.FirstOrDefault(type.IsInstanceOfType);

    public T[] GetComponents<T>() => m_components.OfType<T>().ToArray();

    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(go => go.m_components.OfType<T>()).ToArray();

    IEnumerable<GameObject> Tree(bool all)
    {
        return all || activeInHierarchy ? m_transform.m_children.SelectMany(t => t.gameObject.Tree(all)).Prepend(this) : new GameObject[0];
    }
}
