/*
 * Writes log messages to the Unity console, each prefixed with "[logger] ".
 */
namespace DraneTro.Logging.Unity
{
    public class UnityLoggerFactory : ILoggerFactory
    {
        public enum LogType
        {
            Console
        }

        public LogType logType { get; set; }

        public void Write(UnityEngine.LogType type, string logger, string message)
        {
            var text = "[" + logger + "] " + message;
            // Errors and warnings keep their level; every other type, such as Assert or Exception,
            // is logged as a plain message.
            if (type == UnityEngine.LogType.Error)
                UnityEngine.Debug.LogError(text);
            else if (type == UnityEngine.LogType.Warning)
                UnityEngine.Debug.LogWarning(text);
            else
                UnityEngine.Debug.Log(text);
        }
    }
}
