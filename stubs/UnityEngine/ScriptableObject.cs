// Stand-in for the Unity engine (UnityEngine.ScriptableObject): a data asset.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            World.Send(so, World.AWAKE);
            World.Send(so, World.ON_ENABLE);
            return so;
        }
    }
}
