/*
 * Runs its child tweens one at a time. Each update steps the current child and moves on when that
 * child finishes. A cancel reaches only the child in progress.
 */
namespace DraneTro.Tweening
{
    internal class TweenSequence : TweenBase
    {
        readonly TweenBase[] m_tweens;
        int m_index;

        public TweenSequence(TweenBase[] tweens)
        {
            m_tweens = tweens;
        }

        protected override bool OnUpdate(float dt)
        {
            // Only the first child stepped in a call gets dt; the later ones start with 0, so time
            // left over from a finished child is not carried into the next.
            for (; m_index < m_tweens.Length; m_index++, dt = 0f)
                if (!m_tweens[m_index].Step(dt))
                    return false;
            // An empty sequence finishes on its first step.
            return true;
        }

        protected override void OnCancel()
        {
            if (m_index < m_tweens.Length)
                m_tweens[m_index].Cancel();
        }
    }
}
