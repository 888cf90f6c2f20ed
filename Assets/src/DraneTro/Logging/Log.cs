using UnityEngine;

namespace DraneTro.Logging
{
    /// <summary>
    /// Writes through whatever factory LogManager holds at the time of the call, so loggers made in
    /// static initializers, before the factory is set, still log.
    /// </summary>
    internal class Log : ILog
    {
        private readonly string m_name;

        public Log(string name)
        {
            m_name = name;
        }

        public void Debug(object message)
        {
            Write(LogType.Log, message?.ToString());
        }

        public void DebugFormat(string format, params object[] args)
        {
            Write(LogType.Log, Format(format, args));
        }

        public void WarnFormat(string format, params object[] args)
        {
            Write(LogType.Warning, Format(format, args));
        }

        public void ErrorFormat(string format, params object[] args)
        {
            Write(LogType.Error, Format(format, args));
        }

        private void Write(LogType type, string message)
        {
            var factory = LogManager.factory;
            if (factory != null)
                factory.Write(type, m_name, message);
        }

        private static string Format(string format, object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
