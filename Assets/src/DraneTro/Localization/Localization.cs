using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace DraneTro.Localization
{
    public static class Localization
    {
        private static Dictionary<string, string> s_strings = new Dictionary<string, string>();

        public static string currentLocale { get; private set; }

        /// <summary>
        /// The settings' locale is used when the table has it, else the table's first locale.
        /// </summary>
        public static void Initialize(LocalizationSettings settings)
        {
            s_strings = new Dictionary<string, string>();
            currentLocale = settings != null ? settings.locale : null;
            var asset = settings != null ? UnityEngine.Resources.Load<TextAsset>(settings.table) : null;
            if (asset == null)
                return;
            var table = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(asset.text);
            if (table.Count == 0)
                return;
            if (currentLocale == null || !table.ContainsKey(currentLocale))
                currentLocale = table.Keys.First();
            s_strings = table[currentLocale];
        }

        /// <summary>
        /// args are name/value pairs: each {name} in the text is replaced by its value. A missing
        /// key gives the key itself.
        /// </summary>
        public static string Localize(this string key, params object[] args)
        {
            string text;
            if (key == null || !s_strings.TryGetValue(key, out text))
                return key;
            for (var i = 0; args != null && i + 1 < args.Length; i += 2)
                text = text.Replace("{" + args[i] + "}", args[i + 1]?.ToString());
            return text;
        }
    }
}
