/*
 * Factory methods that each wrap one storage key in a bool, int or DateTime atom. The atom starts
 * from the stored value, or from the default when the key is absent, and passes each new value to
 * IStorage.Set. Save is never called here, so the values reach disk only when the caller saves the
 * storage.
 */
using System;
using DraneTro.Async;

namespace DraneTro.Storage
{
    public static class AtomStorage
    {
        public static Atom<bool> BoolValue(IStorage storage, string key, bool defaultValue)
        {
            return new StorageAtom<bool>(storage, key, defaultValue);
        }

        public static Atom<int> IntValue(IStorage storage, string key, int defaultValue)
        {
            return new StorageAtom<int>(storage, key, defaultValue);
        }

        public static Atom<DateTime> DateTimeValue(IStorage storage, string key, DateTime defaultValue)
        {
            return new StorageAtom<DateTime>(storage, key, defaultValue);
        }
    }
}
