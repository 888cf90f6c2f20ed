/*
 * Tracks total play time as the seconds stored under stats.time plus the running session. The
 * session is measured with Time.unscaledTime, so changes to the time scale do not slow it.
 */
using DraneTro.Storage;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.logic.stats
{
    public class Stats
    {
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();
        /// <summary>
        /// A value below 0 means no session is running.
        /// </summary>
        private float m_startTime = -1f;

        /// <summary>
        /// Seconds played over all sessions, counting the running one.
        /// </summary>
        public float playTime
        {
            get { return m_storage.Get("stats.time", 0f) + (m_startTime >= 0f ? Time.unscaledTime - m_startTime : 0f); }
        }

        public void Start()
        {
            // A second Start keeps the first start time.
            if (m_startTime < 0f)
                m_startTime = Time.unscaledTime;
        }

        public void Stop()
        {
            if (m_startTime < 0f)
                return;
            // Read before clearing, so the running session is folded in. Stored 100, started at 20
            // and stopped at 50 saves 130.
            float time = playTime;
            m_startTime = -1f;
            m_storage.Set("stats.time", time);
        }
    }
}
