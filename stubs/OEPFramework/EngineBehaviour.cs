// Stand-in for OEPFramework (its engine MonoBehaviour): forwards Unity's pause and quit messages to Engine's signals.
using UnityEngine;

namespace OEPFramework
{
    internal class EngineBehaviour : MonoBehaviour
    {
        private void OnApplicationPause(bool paused)
        {
            Engine.applicationPause.Call(paused);
        }

        private void OnApplicationQuit()
        {
            Engine.applicationQuit.Call();
        }
    }
}
