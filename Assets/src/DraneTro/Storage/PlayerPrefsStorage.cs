/*
 * Stores each value in Unity PlayerPrefs as a JSON string under its own key. Get deserialises that
 * string and returns the default only when the key is absent. A null value is saved as "null", so
 * its key then exists, and Save flushes PlayerPrefs.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace DraneTro.Storage
{
    public class PlayerPrefsStorage : IStorage
    {
        public T Get<T>(string key, T defaultValue = default(T))
        {
            return PlayerPrefs.HasKey(key) ? JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key)) : defaultValue;
        }

        public void Set<T>(string key, T value)
        {
            PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
        }

        public void Remove(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
