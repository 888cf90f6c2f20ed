// Stand-in for OEPFramework (LoopBehaviour): a plain object whose actions run on the engine loops.
using System;

namespace OEPFramework
{
    public abstract class LoopBehaviour
    {
        public void LoopOn(int loopType, Action action)
        {
            EngineLoopManager.Add(loopType, this, action);
        }

        public void LoopOff()
        {
            EngineLoopManager.Remove(this);
        }

        protected static T FindObjectOfType<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }
    }
}
