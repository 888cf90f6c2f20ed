using System;

namespace DraneTro.Switchers
{
    public interface ISwitcher<T>
    {
        void Add(T item, float weight = 1f);
        /// <summary>
        /// The next pick among the items the filter accepts (all when null); default(T) when none.
        /// </summary>
        T Next(Func<T, bool> filter = null);
    }
}
