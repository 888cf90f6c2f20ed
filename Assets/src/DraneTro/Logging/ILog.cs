/*
 * Named logger with plain and format-string debug output, plus formatted warnings and errors.
 */
namespace DraneTro.Logging
{
    public interface ILog
    {
        void Debug(object message);
        void DebugFormat(string format, params object[] args);
        void WarnFormat(string format, params object[] args);
        void ErrorFormat(string format, params object[] args);
    }
}
