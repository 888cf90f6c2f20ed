// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): values kept in PlayerPrefs.json under persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine;

public static class PlayerPrefs
{
    static Dictionary<string, object> s_values;

    static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

    static Dictionary<string, object> values
    {
        get
        {
            if (s_values != null) return s_values;
            s_values = new Dictionary<string, object>();
            if (File.Exists(file))
                foreach (var p in JObject.Parse(File.ReadAllText(file)).Properties()) s_values[p.Name] = ((JValue)p.Value).Value;
            return s_values;
        }
    }

    internal static void Unload() => s_values = null;

    static object Get(string key) { object v; return values.TryGetValue(key, out v) ? v : null; }

    public static void SetInt(string key, int value) => values[key] = value;
    public static int GetInt(string key, int defaultValue = 0) { var v = Get(key); return v is int || v is long ? Convert.ToInt32(v) : defaultValue; }
    public static void SetFloat(string key, float value) => values[key] = value;
    public static float GetFloat(string key, float defaultValue = 0) { var v = Get(key); return v is float || v is double ? Convert.ToSingle(v) : defaultValue; }
    public static void SetString(string key, string value) => values[key] = value;
    public static string GetString(string key, string defaultValue = "") => Get(key) as string ?? defaultValue;
    public static bool HasKey(string key) => values.ContainsKey(key);
    public static void DeleteKey(string key) => values.Remove(key);
    public static void DeleteAll() => values.Clear();
    public static void Save() => File.WriteAllText(file, JsonConvert.SerializeObject(values));
}
