/*
 * Fixed at the value given to its constructor. Add discards its arguments and Next ignores the
 * filter, so Next returns that value even when the filter would reject it.
 */
using System;

namespace DraneTro.Switchers.Single
{
    /// <summary>
    /// Always gives its one value.
    /// </summary>
    public class SingleSwitcher<T> : ISwitcher<T>
    {
        private readonly T m_value;

        public SingleSwitcher(T value)
        {
            m_value = value;
        }

        public void Add(T item, float weight = 1f)
        {
        }

        public T Next(Func<T, bool> filter = null)
        {
            return m_value;
        }
    }
}
