// Stand-in for the Unity engine (KeyCode, LogType): Unity's values for the members kept.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }

    public enum LogType
    {
        Error = 0, Warning = 2, Log = 3,
    }
}
