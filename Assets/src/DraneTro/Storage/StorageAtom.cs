using DraneTro.Async;

namespace DraneTro.Storage
{
    /// <summary>
    /// An atom over a storage key: starts from the stored value and writes each value set.
    /// </summary>
    internal class StorageAtom<T> : Atom<T>
    {
        private readonly IStorage m_storage;
        private readonly string m_key;

        public StorageAtom(IStorage storage, string key, T defaultValue) : base(storage.Get(key, defaultValue))
        {
            m_storage = storage;
            m_key = key;
        }

        public override T value
        {
            get { return base.value; }
            set
            {
                base.value = value;
                m_storage.Set(m_key, value);
            }
        }
    }
}
