// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour): parts of a GameObject; World sends the messages.
namespace UnityEngine
{
    public class Component : Object
    {
        internal readonly GameObject m_gameObject = GameObject.s_adding;
        internal bool m_awoken, m_enableSent, m_started;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.m_transform;

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();

    }

    /// <summary>
    /// Nothing disables a component, so a Behaviour is enabled whenever its object is active.
    /// </summary>
    public class Behaviour : Component
    {
        public bool isActiveAndEnabled => gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour { }
}
