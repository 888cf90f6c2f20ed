// Stand-in for the Unity engine (JsonUtility, its serializer): Unity's field rules, through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default;
            // Engine objects such as components and ScriptableObjects are built here too; Unity's
            // FromJson refuses them and needs FromJsonOverwrite.
            var obj = Serial.New(typeof(T));
            JsonConvert.PopulateObject(json, obj, Serial.Settings);
            return (T)obj;
        }
    }

    internal static class Serial
    {
        static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            Converters = { new ObjectRef() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        };
        internal static readonly JsonSerializer Json = JsonSerializer.Create(Settings);

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t)
                && !t.ContainsGenericParameters && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        /// <summary>
        /// Public or [SerializeField] instance fields, base class first, of types Unity serializes.
        /// </summary>
        internal static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (s_fields.TryGetValue(type, out list)) return list;
            list = type.BaseType != null && type.BaseType != typeof(object) && type.BaseType != typeof(Object)
                ? new List<FieldInfo>(Fields(type.BaseType)) : new List<FieldInfo>();
            foreach (var f in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType))
                    list.Add(f);
            return s_fields[type] = list;
        }

        internal static FieldInfo Field(Type type, string name) => Fields(type).Find(f => f.Name == name);

        internal static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        class Resolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) => Fields(objectType).ConvertAll(f => (MemberInfo)f);

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var c = base.CreateObjectContract(objectType);
                if (c.DefaultCreator == null && !objectType.IsAbstract) c.DefaultCreator = () => New(objectType);
                return c;
            }
        }

        /// <summary>
        /// Engine objects in JSON are references: "res:Path" (a Resources asset) or, inside a prefab, a path from its root.
        /// </summary>
        class ObjectRef : JsonConverter
        {
            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            /// <summary>
            /// Engine objects are written as null, where Unity's JsonUtility writes their instance
            /// id.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteNull();

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.String) return Prefab.Ref((string)reader.Value, objectType);
                reader.Skip();
                return null;
            }
        }
    }
}
