/*
 * Runs a per-frame step function until the function returns true, the timer is disposed, or the
 * step throws. The timer registers itself with AsyncRunner when it is constructed.
 */
using System;
using UnityEngine;

namespace DraneTro.Async
{
    public class Timer : IDisposable
    {
        readonly Func<float, bool> m_step;
        readonly bool m_unscaled;
        bool m_done;

        /// <summary>
        /// step gets each frame's delta time and returns true when finished.
        /// </summary>
        internal Timer(Func<float, bool> step, bool unscaled)
        {
            m_step = step;
            m_unscaled = unscaled;
            AsyncRunner.instance.Add(this);
        }

        internal bool done => m_done;

        public static Timer Run(Action action) => Delayed(0f, action);

        public static Timer Delayed(float seconds, Action action)
        {
            return new Timer(dt => {
                seconds -= dt;
                // The small margin absorbs float drift: Delayed(0.05f) at 0.016 s frames leaves
                // 0.034, 0.018, 0.002, then -0.014, so it fires on the fourth Tick.
                if (seconds > 1e-4f)
                    return false;
                action();
                return true;
            }, false);
        }

        public void Dispose() => m_done = true;

        internal void Tick()
        {
            if (m_done)
                return;
            try {
                m_done = m_step(m_unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
            catch (Exception e) {
                // A throwing step is logged and the timer stops, so the step never runs again.
                m_done = true;
                Debug.LogException(e);
            }
        }
    }
}
