// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's null rules, Destroy and Instantiate.
using System;

namespace UnityEngine;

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

    public int GetInstanceID() => m_id;

    public override string ToString() => name + " (" + GetType().FullName + ")";

    public override bool Equals(object other) => other is Object ? this == (Object)other : other == null && !this;

    public override int GetHashCode() => m_id;

    internal Object Copy()
    {
        var copy = (Object)MemberwiseClone();
        copy.m_id = ++s_lastId;
        return copy;
    }

    static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;

    public static bool operator ==(Object a, Object b)
    {
        bool an = IsNull(a), bn = IsNull(b);
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static implicit operator bool(Object o) => !IsNull(o);

    public static void Destroy(Object obj) => World.Destroy(obj, 0);

    public static void Destroy(Object obj, float t) => World.Destroy(obj, t);

    public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);

    public static void DontDestroyOnLoad(Object target) { }

    public static T FindObjectOfType<T>() where T : Object { return FindObjectOfType(typeof(T)) as T; }

    public static Object FindObjectOfType(Type type)
    {
        foreach (var go in World.Objects())
        {
            if (type.IsInstanceOfType(go)) return go;
            var c = go.GetComponent(type);
            if (c != null) return c;
        }
        return null;
    }

    public static Object Instantiate(Object original) => World.Clone(original, null, false);

    public static Object Instantiate(Object original, Transform parent) => World.Clone(original, parent, false);

    public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => World.Clone(original, parent, instantiateInWorldSpace);

    public static T Instantiate<T>(T original) where T : Object => (T)World.Clone(original, null, false);

    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)World.Clone(original, parent, false);

    public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)World.Clone(original, parent, worldPositionStays);
}
