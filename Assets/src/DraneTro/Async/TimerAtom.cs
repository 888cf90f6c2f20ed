namespace DraneTro.Async
{
    /// <summary>
    /// Counts the intervals of scaled time that have passed, until Deactivate.
    /// </summary>
    public class TimerAtom : Atom<int>
    {
        readonly Timer m_timer;
        float m_elapsed;

        public TimerAtom(float interval) : base(0)
        {
            m_timer = new Timer(dt => {
                for (m_elapsed += dt; m_elapsed >= interval; m_elapsed -= interval)
                    Set(Get() + 1);
                return false;
            }, false);
        }

        public override void Deactivate() => m_timer.Dispose();
    }
}
