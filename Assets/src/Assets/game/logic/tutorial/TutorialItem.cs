/*
 * Stores a tutorial step's completion in a shared boolean atom; Complete sets it to true and
 * nothing here resets it.
 */
using DraneTro.Async;

namespace Assets.game.logic.tutorial
{
    public class TutorialItem
    {
        private readonly Atom<bool> m_completed;

        internal TutorialItem(Atom<bool> completed)
        {
            m_completed = completed;
        }

        public bool completed { get { return m_completed.value; } }

        public void Complete()
        {
            m_completed.value = true;
        }
    }
}
