using System;
using System.Collections.Generic;

namespace DraneTro.Async
{
    /// <summary>
    /// A value atom, or a func atom: a value set on a func atom is held until a dependency changes.
    /// </summary>
    public class Atom<T> : Atom, IAtom<T>
    {
        readonly Func<T> m_pull;
        T m_value;
        bool m_keepAlive;

        public Atom(T value)
        {
            m_value = value;
            m_valid = true;
        }

        public Atom(Func<T> pull)
        {
            m_pull = pull;
        }

        public virtual T value {
            get { return Get(); }
            set { Set(value); }
        }

        public T Get()
        {
            var evaluated = !m_valid && m_pull != null;
            if (evaluated) {
                // Read from outside any atom, it keeps itself up to date until Deactivate.
                m_keepAlive |= !tracking;
                Evaluate();
            }
            Track();
            // A dependency changed while it was evaluated: whoever read it runs again.
            if (evaluated && !m_valid)
                InvalidateSubscribers();
            return m_value;
        }

        /// <summary>
        /// An equal value notifies nobody.
        /// </summary>
        protected void Set(T value)
        {
            if (m_valid && EqualityComparer<T>.Default.Equals(m_value, value))
                return;
            m_value = value;
            m_valid = true;
            Notify();
        }

        public override void Update(bool force = false)
        {
            if (m_pull != null && (force || !m_valid)) {
                m_keepAlive = true;
                Recompute();
            }
        }

        public override void Deactivate()
        {
            if (m_pull != null) {
                m_keepAlive = false;
                base.Deactivate();
            }
        }

        internal override void Invalidate()
        {
            if (!m_valid)
                return;
            m_valid = false;
            InvalidateSubscribers();
            if (m_keepAlive)
                Enqueue(this);
            else if (!hasSubscribers)
                Deactivate();
        }

        internal override void Refresh()
        {
            if (!m_valid)
                Recompute();
        }

        void Recompute()
        {
            var old = m_value;
            Evaluate();
            if (!EqualityComparer<T>.Default.Equals(old, m_value))
                Notify();
        }

        protected override void Compute() => m_value = m_pull();
    }
}
