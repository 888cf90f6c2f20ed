// Stand-in for OEPFramework (RawNode): a JSON config node with typed getters and defaults, over Newtonsoft.Json.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace OEPFramework
{
    public class RawNode
    {
        private readonly JToken m_token;

        private RawNode(JToken token)
        {
            m_token = token;
        }

        public static RawNode Parse(string json)
        {
            return new RawNode(string.IsNullOrEmpty(json) ? null : JToken.Parse(json));
        }

        public bool CheckKey(string key)
        {
            var token = Find(key);
            return token != null && token.Type != JTokenType.Null;
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public float GetFloat(string key, float defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public RawNode GetNode(string key)
        {
            return new RawNode(Find(key));
        }

        public string[] GetStringArray(string key)
        {
            return GetNode(key).GetUnsortedCollection().Select(n => n.m_token.Value<string>()).ToArray();
        }

        /// <summary>
        /// Array items, or an object's values in file order.
        /// </summary>
        public IEnumerable<RawNode> GetUnsortedCollection()
        {
            if (m_token is JArray || m_token is JObject)
                return m_token.Children().Select(c => new RawNode(c is JProperty ? ((JProperty)c).Value : c));
            return Enumerable.Empty<RawNode>();
        }

        private T Get<T>(string key, T defaultValue)
        {
            var token = Find(key);
            if (token == null || token.Type == JTokenType.Null)
                return defaultValue;
            return token.Value<T>();
        }

        private JToken Find(string key)
        {
            var token = m_token;
            foreach (var part in key.Split('/'))
            {
                if (token is JObject)
                    token = token[part];
                else if (token is JArray && int.TryParse(part, out var index) && index < ((JArray)token).Count)
                    token = token[index];
                else
                    return null;
            }
            return token;
        }
    }
}
