/*
 * Weighted random pick. Add stores item-weight pairs, and duplicates are allowed. Next rolls in
 * the range 0 to total over the eligible weights, then walks the list subtracting each weight
 * until the roll goes negative.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Switchers.Probability
{
    /// <summary>
    /// Picks an item with a chance proportional to its weight.
    /// </summary>
    public class ProbabilitySwitcher<T> : ISwitcher<T>
    {
        private static readonly System.Random s_random = new System.Random();
        private readonly List<KeyValuePair<T, float>> m_items = new List<KeyValuePair<T, float>>();

        public void Add(T item, float weight = 1f)
        {
            m_items.Add(new KeyValuePair<T, float>(item, weight));
        }

        public T Next(Func<T, bool> filter = null)
        {
            // Items with zero or negative weight are never picked, whatever the filter says.
            var items = m_items.FindAll(i => i.Value > 0 && (filter == null || filter(i.Key)));
            var total = 0f;
            foreach (var item in items)
                total += item.Value;
            // With weights 1 and 3 the total is 4. A roll of 2.5 minus 1 leaves 1.5, and minus 3
            // goes negative, so the second item is picked.
            var roll = (float)s_random.NextDouble() * total;
            foreach (var item in items)
            {
                roll -= item.Value;
                if (roll < 0)
                    return item.Key;
            }
            // This is reached when no item is eligible, or when float rounding leaves the roll at
            // or above zero; in the second case the last eligible item is returned.
            return items.Count > 0 ? items[items.Count - 1].Key : default(T);
        }
    }
}
