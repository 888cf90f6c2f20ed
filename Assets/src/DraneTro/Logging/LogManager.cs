/*
 * Hands out a new logger on each call, named after a type's short name or a given string.
 */
using System;

namespace DraneTro.Logging
{
    public static class LogManager
    {
        public static ILoggerFactory factory { get; set; }

        public static ILog GetLogger(Type type)
        {
            return new Log(type.Name);
        }

        public static ILog GetLogger(string name)
        {
            return new Log(name);
        }
    }
}
