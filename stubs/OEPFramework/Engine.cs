// Stand-in for OEPFramework (Engine): application signals raised from the engine's own pause and quit messages.
namespace OEPFramework
{
    public static class Engine
    {
        public static readonly EngineSignal applicationQuit = new EngineSignal();
        public static readonly EngineSignal applicationPause = new EngineSignal();

        internal static void Clear()
        {
            applicationQuit.Clear();
            applicationPause.Clear();
        }
    }
}
