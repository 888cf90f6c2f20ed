// Stand-in for OEPFramework (Loops): loop ids, and Setup that resets the loops and hooks the engine's application signals.
using UnityEngine;

namespace OEPFramework
{
    public static class Loops
    {
        public const int FIXED_UPDATE = 0;
        public const int UPDATE = 1;
        public const int LATE_UPDATE = 2;

        private static EngineBehaviour s_engine;

        public static void Setup()
        {
            EngineLoopManager.Clear();
            Engine.Clear();
            if (!s_engine)
                s_engine = new GameObject("~OEPEngine").AddComponent<EngineBehaviour>();
        }
    }
}
