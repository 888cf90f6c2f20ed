// Stand-in for OEPFramework (engine signals): handlers connected to an application event.
using System;
using System.Collections.Generic;

namespace OEPFramework
{
    public class EngineSignal
    {
        private readonly List<Action<object[]>> m_handlers = new List<Action<object[]>>();

        public void Connect(Action<object[]> handler)
        {
            m_handlers.Add(handler);
        }

        internal void Call(params object[] args)
        {
            foreach (var handler in m_handlers.ToArray())
                handler(args);
        }

        internal void Clear()
        {
            m_handlers.Clear();
        }
    }
}
