/*
 * Outputs one log message with its level and logger name.
 */
using UnityEngine;

namespace DraneTro.Logging
{
    public interface ILoggerFactory
    {
        void Write(LogType type, string logger, string message);
    }
}
