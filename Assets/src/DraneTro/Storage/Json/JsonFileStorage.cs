/*
 * Keeps every value in memory and touches the file only twice: the constructor reads it once, and
 * each Save rewrites the whole file. Get, Set and Remove work only on the in-memory object. The
 * file can be read back only with an ICrypt that decrypts what the earlier Save encrypted.
 */
using System;
using System.IO;
using System.Text;
using DraneTro.Security.Crypt;
using Newtonsoft.Json.Linq;

namespace DraneTro.Storage.Json
{
    /// <summary>
    /// All values live in one JSON object, written encrypted to the file on Save.
    /// </summary>
    public class JsonFileStorage : IStorage
    {
        private readonly string m_path;
        private readonly ICrypt m_crypt;
        private readonly JObject m_data;

        public JsonFileStorage(string path, ICrypt crypt)
        {
            m_path = path;
            m_crypt = crypt;
            // The file is read only here, so a change made on disk after construction is never
            // seen, and the next Save overwrites it.
            m_data = Load();
        }

        public T Get<T>(string key, T defaultValue = default(T))
        {
            var token = m_data[key];
            // A key set to null holds a JSON null token rather than being missing, so Get converts
            // that token instead of returning defaultValue.
            return token != null ? token.ToObject<T>() : defaultValue;
        }

        public void Set<T>(string key, T value)
        {
            // JToken.FromObject is never handed null; a null value is stored explicitly as JSON
            // null.
            m_data[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        public void Remove(string key)
        {
            // Removing a key that is absent does nothing.
            m_data.Remove(key);
        }

        public void Save()
        {
            var dir = Path.GetDirectoryName(m_path);
            // GetDirectoryName gives an empty string for a bare file name, so a directory is
            // created only when the path names one.
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllBytes(m_path, m_crypt.Encrypt(Encoding.UTF8.GetBytes(m_data.ToString(Newtonsoft.Json.Formatting.None))));
        }

        /// <summary>
        /// A missing file, or one that doesn't decrypt to JSON with this key, starts empty.
        /// </summary>
        private JObject Load()
        {
            if (!File.Exists(m_path))
                return new JObject();
            try
            {
                return JObject.Parse(Encoding.UTF8.GetString(m_crypt.Decrypt(File.ReadAllBytes(m_path))));
            }
            catch (Exception ex)
            {
                // The failure is only logged, and the next Save replaces the unreadable file with
                // the current contents.
                UnityEngine.Debug.LogWarning("Storage " + m_path + " unreadable: " + ex.Message);
                return new JObject();
            }
        }
    }
}
