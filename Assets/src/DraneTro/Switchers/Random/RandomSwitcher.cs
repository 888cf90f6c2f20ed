/*
 * Uniform pick among the items in insertion order. Duplicates are kept, so an item added twice is
 * twice as likely to be picked.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Switchers.Random
{
    /// <summary>
    /// Every item has the same chance; weights are ignored.
    /// </summary>
    public class RandomSwitcher<T> : ISwitcher<T>
    {
        private static readonly System.Random s_random = new System.Random();
        private readonly List<T> m_items = new List<T>();

        public void Add(T item, float weight = 1f)
        {
            m_items.Add(item);
        }

        public T Next(Func<T, bool> filter = null)
        {
            // With no filter, the stored list itself is indexed; with a filter, a filtered copy is
            // built on each call.
            var items = filter == null ? m_items : m_items.FindAll(i => filter(i));
            // Next(n) gives an index from 0 to n-1.
            return items.Count > 0 ? items[s_random.Next(items.Count)] : default(T);
        }
    }
}
