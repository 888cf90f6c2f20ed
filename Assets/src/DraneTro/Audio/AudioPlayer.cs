namespace DraneTro.Audio
{
    /// <summary>
    /// Play and Stop on a default instance do nothing.
    /// </summary>
    public struct AudioPlayer
    {
        private readonly AudioEvent m_event;

        public AudioPlayer(AudioEvent audioEvent)
        {
            m_event = audioEvent;
        }

        public void Play()
        {
            if (m_event != null)
                m_event.Play();
        }

        public void Stop()
        {
            if (m_event != null)
                m_event.Stop();
        }
    }
}
