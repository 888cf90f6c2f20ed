/*
 * A key-value store contract with typed Get and a default, Set, Remove and an explicit Save.
 */
namespace DraneTro.Storage
{
    public interface IStorage
    {
        T Get<T>(string key, T defaultValue = default(T));
        void Set<T>(string key, T value);
        void Remove(string key);
        void Save();
    }
}
