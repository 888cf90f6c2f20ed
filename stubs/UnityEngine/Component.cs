// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour): parts of a GameObject; World sends the messages.
namespace UnityEngine;

public class Component : Object
{
    internal readonly GameObject m_gameObject = GameObject.s_adding;
    internal bool m_awoken, m_enableSent, m_started;

    public GameObject gameObject => m_gameObject;
    public Transform transform => m_gameObject.m_transform;

    public T GetComponent<T>() => m_gameObject.GetComponent<T>();

    public Component GetComponent(System.Type type) => m_gameObject.GetComponent(type);

    public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();

    public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
}

public class Behaviour : Component
{
    [SerializeField] bool m_Enabled = true;

    public bool enabled
    {
        get => m_Enabled;
        set
        {
            if (m_Enabled == value) return;
            m_Enabled = value;
            if (value) World.Enable(this); else World.Disable(this);
        }
    }

    public bool isActiveAndEnabled => m_Enabled && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour { }
