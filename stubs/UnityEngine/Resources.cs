// Stand-in for the Unity engine (UnityEngine.Resources): prefabs, assets and text from Resources/; a sprite is a placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>
        /// Assets are cached by path (sprites by "Sprite:" and path), as Unity returns the same object each time.
        /// </summary>
        internal static Object Load(string path, Type type)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object asset;
            if (!s_cache.TryGetValue(path, out asset))
            {
                asset = File.Exists(file + ".prefab") ? Prefab.Load(file + ".prefab", path) : File.Exists(file + ".asset") ? Prefab.Scriptable(file + ".asset", type, path)
                    : File.Exists(file + ".json") ? new TextAsset(File.ReadAllText(file + ".json")) : File.Exists(file + ".txt") ? new TextAsset(File.ReadAllText(file + ".txt")) : null;
                if (asset != null) s_cache[path] = asset;
                if (asset is TextAsset) asset.name = Path.GetFileName(path);
            }
            if (asset is GameObject && typeof(Component).IsAssignableFrom(type)) return ((GameObject)asset).GetComponent(type);
            if (type.IsInstanceOfType(asset)) return asset;
            // Any path asked for as a Sprite gets a placeholder, even with no file; Unity would
            // return null.
            if (type != typeof(Sprite)) return null;
            if (!s_cache.TryGetValue("Sprite:" + path, out asset))
                s_cache["Sprite:" + path] = asset = new Sprite { name = path };
            return asset;
        }
    }

    internal static class Prefab
    {
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        static GameObject s_root;

        internal static GameObject Load(string file, string path)
        {
            var pending = new List<KeyValuePair<Component, JObject>>();
            var root = Build(JObject.Parse(File.ReadAllText(file)), null, pending);
            var saved = s_root;
            s_root = root;
            try { foreach (var p in pending) Fill(p.Key, p.Value, path); } finally { s_root = saved; }
            return root;
        }

        internal static ScriptableObject Scriptable(string file, Type type, string path)
        {
            var json = JObject.Parse(File.ReadAllText(file));
            var named = (string)json["$type"];
            json.Remove("$type");
            if (named != null) type = FindType(named);
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = Path.GetFileName(path);
            var saved = s_root;
            s_root = null;
            try { Serial.Json.Populate(json.CreateReader(), so); } finally { s_root = saved; }
            World.Send(so, World.AWAKE);
            World.Send(so, World.ON_ENABLE);
            return so;
        }

        static GameObject Build(JObject json, Transform parent, List<KeyValuePair<Component, JObject>> pending)
        {
            var go = new GameObject((string)json["name"] ?? "GameObject", true) { m_activeSelf = (bool?)json["active"] ?? true };
            if (parent != null) go.m_transform.Attach(parent);
            foreach (JObject c in json["components"] ?? new JArray())
            {
                var type = FindType((string)c["type"]);
                if (type == null) throw new UnityException("Unknown component type " + c["type"] + " in prefab object " + go.name);
                pending.Add(new KeyValuePair<Component, JObject>(typeof(Transform).IsAssignableFrom(type) ? go.m_transform : go.Add(type), c));
            }
            foreach (JObject child in json["children"] ?? new JArray()) Build(child, go.m_transform, pending);
            return go;
        }

        /// <summary>
        /// A serialized field by its name, else a property with a public setter (Text.text, Image.sprite, enabled).
        /// </summary>
        static void Fill(Component c, JObject json, string path)
        {
            foreach (var p in json.Properties())
            {
                if (p.Name == "type") continue;
                var f = Serial.Field(c.GetType(), p.Name);
                var prop = f == null ? c.GetType().GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance) : null;
                if (f != null) f.SetValue(c, p.Value.ToObject(f.FieldType, Serial.Json));
                else if (prop != null && prop.SetMethod != null && prop.SetMethod.IsPublic) prop.SetValue(c, p.Value.ToObject(prop.PropertyType, Serial.Json));
                else Debug.LogWarning("Prefab " + path + ": " + c.GetType().Name + " on " + c.name + " has no field " + p.Name);
            }
        }

        internal static Object Ref(string value, Type type)
        {
            if (value.StartsWith("res:")) return Resources.Load(value.Substring(4), type);
            if (s_root == null) return Resources.Load(value, type);
            var t = value == "" ? s_root.transform : s_root.transform.Find(value);
            if (t == null) Debug.LogWarning("Prefab " + s_root.name + ": no object at " + value);
            if (t == null || type == typeof(GameObject)) return t?.gameObject;
            return type.IsInstanceOfType(t.gameObject) ? t.gameObject : t.gameObject.GetComponent(type);
        }

        internal static Type FindType(string name)
        {
            Type type;
            if (name == null) return null;
            if (s_types.TryGetValue(name, out type) && type != null) return type;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                if ((type = a.GetType(name)) != null) break;
            return s_types[name] = type;
        }
    }
}
