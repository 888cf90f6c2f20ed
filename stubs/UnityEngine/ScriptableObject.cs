// Stand-in for the Unity engine (UnityEngine.ScriptableObject): a data asset.
using System;

namespace UnityEngine;

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

    public static ScriptableObject CreateInstance(Type type)
    {
        var so = (ScriptableObject)Activator.CreateInstance(type, true);
        World.Send(so, World.AWAKE);
        World.Send(so, World.ON_ENABLE);
        return so;
    }
}
