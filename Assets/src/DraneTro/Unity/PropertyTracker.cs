/*
 * Polls a getter and reports changes against the last value seen. The constructor reads the first
 * value, so Changed first returns true only once the getter's value differs from that reading.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Unity
{
    public class PropertyTracker<T>
    {
        private readonly Func<T> m_getter;
        private T m_value;

        public PropertyTracker(Func<T> getter)
        {
            m_getter = getter;
            m_value = getter();
        }

        public bool Changed()
        {
            var value = m_getter();
            // The check uses T's default equality, so for a reference type that does not override
            // Equals, only a different instance counts as a change.
            if (EqualityComparer<T>.Default.Equals(value, m_value))
                return false;
            m_value = value;
            return true;
        }
    }
}
