using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Async
{
    /// <summary>
    /// Ticks the timers each frame and reports the failed futures nothing observed by the frame's end.
    /// </summary>
    internal class AsyncRunner : MonoBehaviour
    {
        static AsyncRunner s_runner;

        readonly List<Timer> m_timers = new List<Timer>();
        readonly List<Future> m_failed = new List<Future>();

        public static AsyncRunner instance {
            get {
                if (!s_runner) {
                    s_runner = new GameObject("~AsyncRunner").AddComponent<AsyncRunner>();
                    DontDestroyOnLoad(s_runner.gameObject);
                }
                return s_runner;
            }
        }

        public void Add(Timer timer) => m_timers.Add(timer);
        public void Watch(Future future) => m_failed.Add(future);

        void Update()
        {
            // Timers added while ticking wait for the next frame.
            var count = m_timers.Count;
            for (var i = 0; i < count; i++)
                m_timers[i].Tick();
            m_timers.RemoveAll(t => t.done);
        }

        void LateUpdate()
        {
            var failed = m_failed.ToArray();
            m_failed.Clear();
            foreach (var future in failed)
                future.ReportIfUnobserved();
        }
    }
}
