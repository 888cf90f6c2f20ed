// Stand-in for OEPFramework (EngineLoopManager): runs the actions registered on a loop, in registration order.
using System;
using System.Collections.Generic;

namespace OEPFramework
{
    public static class EngineLoopManager
    {
        private static readonly Dictionary<int, List<KeyValuePair<object, Action>>> s_loops = new Dictionary<int, List<KeyValuePair<object, Action>>>();

        public static void Execute(int loopType)
        {
            List<KeyValuePair<object, Action>> loop;
            if (!s_loops.TryGetValue(loopType, out loop))
                return;
            foreach (var item in loop.ToArray())
            {
                if (loop.Contains(item))
                    item.Value();
            }
        }

        internal static void Add(int loopType, object owner, Action action)
        {
            List<KeyValuePair<object, Action>> loop;
            if (!s_loops.TryGetValue(loopType, out loop))
                s_loops[loopType] = loop = new List<KeyValuePair<object, Action>>();
            loop.Add(new KeyValuePair<object, Action>(owner, action));
        }

        internal static void Remove(object owner)
        {
            foreach (var loop in s_loops.Values)
                loop.RemoveAll(item => item.Key == owner);
        }

        internal static void Clear()
        {
            s_loops.Clear();
        }
    }
}
