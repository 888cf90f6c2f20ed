/*
 * Keeps an atom equal to a value that an external event reports, subscribing in the constructor
 * and unsubscribing in Deactivate.
 */
using System;

namespace DraneTro.Async
{
    /// <summary>
    /// Follows an event from construction until Deactivate; each event re-reads getValue.
    /// </summary>
    public abstract class EventAtomBase<T> : Atom<T>
    {
        readonly Func<T> m_getValue;
        readonly Action<Action<T>> m_unsubscribe;
        Action<T> m_callback;

        /// <summary>
        /// getValue runs in the base constructor, before subscribing, so the atom starts valid with
        /// the current value.
        /// </summary>
        protected EventAtomBase(Func<T> getValue, Action<Action<T>> subscribe, Action<Action<T>> unsubscribe)
            : base(getValue())
        {
            m_getValue = getValue;
            m_unsubscribe = unsubscribe;
            m_callback = OnEvent;
            subscribe(m_callback);
        }

        void OnEvent(T value)
        {
            Set(m_getValue());
        }

        public override void Deactivate()
        {
            // Clearing the callback makes a second Deactivate do nothing.
            if (m_callback != null) {
                m_unsubscribe(m_callback);
                m_callback = null;
            }
        }
    }
}
