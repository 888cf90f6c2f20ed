/*
 * Counts ad views per store item in storage, under "adsstore." plus the item key, and reports how
 * many more views an item needs.
 */
using System;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.adsStore
{
    public class AdsStore
    {
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();

        public void Add(string itemKey, int count)
        {
            // The stored total is read, summed with count and written back.
            m_storage.Set(Key(itemKey), Views(itemKey) + count);
        }

        public int Left(string itemKey, int required)
        {
            // Never below 0: 7 views against 5 required gives 0, and 2 views gives 3.
            return Math.Max(0, required - Views(itemKey));
        }

        private int Views(string itemKey)
        {
            return m_storage.Get(Key(itemKey), 0);
        }

        private static string Key(string itemKey)
        {
            return "adsstore." + itemKey;
        }
    }
}
