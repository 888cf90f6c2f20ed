using System;

namespace DraneTro.Tweening
{
    /// <summary>
    /// Calls externStart when it first steps, then exactly one of externComplete and externCancel.
    /// </summary>
    public abstract class TweenBase
    {
        bool m_started;
        bool m_finished;

        public Action externStart { get; set; }
        public Action externComplete { get; set; }
        public Action externCancel { get; set; }

        /// <summary>
        /// Advances the tween by dt seconds; true once it has finished or was cancelled.
        /// </summary>
        internal bool Step(float dt)
        {
            if (m_finished)
                return true;
            if (!m_started) {
                m_started = true;
                externStart.TryInvoke();
            }
            if (!OnUpdate(dt))
                return false;
            m_finished = true;
            externComplete.TryInvoke();
            return true;
        }

        public void Cancel()
        {
            if (m_finished)
                return;
            m_finished = true;
            OnCancel();
            externCancel.TryInvoke();
        }

        protected abstract bool OnUpdate(float dt);

        protected virtual void OnCancel()
        {
        }
    }
}
