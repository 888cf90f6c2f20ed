// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): values kept in PlayerPrefs.json under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_values;

        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (var p in JObject.Parse(File.ReadAllText(file)).Properties()) s_values[p.Name] = (string)p.Value;
                return s_values;
            }
        }

        internal static void Unload() => s_values = null;

        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") { string v; values.TryGetValue(key, out v); return v ?? defaultValue; }
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        /// <summary>
        /// Only this call writes the file, and Host.Quit makes it; Unity also saves by itself when
        /// the application quits.
        /// </summary>
        public static void Save() => File.WriteAllText(file, JsonConvert.SerializeObject(values));
    }
}
