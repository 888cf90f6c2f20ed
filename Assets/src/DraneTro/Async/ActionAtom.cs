/*
 * An atom whose computation is a side-effecting action. Invalidate marks it stale and queues it
 * only once. A later Flush calls Refresh, which runs the action again only if the atom is still
 * stale, and a forced Update always runs it.
 */
using System;

namespace DraneTro.Async
{
    internal sealed class ActionAtom : Atom
    {
        readonly Action m_action;

        public ActionAtom(Action action)
        {
            m_action = action;
        }

        public override void Update(bool force = false)
        {
            if (force || !m_valid)
                Evaluate();
        }

        internal override void Invalidate()
        {
            if (m_valid) {
                m_valid = false;
                Enqueue(this);
            }
        }

        internal override void Refresh() => Update();
        protected override void Compute() => m_action();
    }
}
