using System;
using System.Collections.Generic;

namespace DraneTro.Switchers
{
    /// <summary>
    /// Items go to the inner switcher. Next picks from the first override whose condition holds,
    /// else from the inner switcher.
    /// </summary>
    public class SwitcherOverride<T> : ISwitcher<T>
    {
        private readonly ISwitcher<T> m_inner;
        private readonly List<KeyValuePair<ISwitcher<T>, Func<bool>>> m_overrides = new List<KeyValuePair<ISwitcher<T>, Func<bool>>>();

        public SwitcherOverride(ISwitcher<T> inner)
        {
            m_inner = inner;
        }

        public void Override(ISwitcher<T> overrideSwitcher, Func<bool> condition)
        {
            m_overrides.Add(new KeyValuePair<ISwitcher<T>, Func<bool>>(overrideSwitcher, condition));
        }

        public void Add(T item, float weight = 1f)
        {
            m_inner.Add(item, weight);
        }

        public T Next(Func<T, bool> filter = null)
        {
            foreach (var item in m_overrides)
            {
                if (item.Value())
                    return item.Key.Next(filter);
            }
            return m_inner.Next(filter);
        }
    }
}
