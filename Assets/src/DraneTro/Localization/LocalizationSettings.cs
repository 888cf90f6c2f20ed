using UnityEngine;

namespace DraneTro.Localization
{
    /// <summary>
    /// table: Resources path of a JSON text asset {"<locale>": {"KEY": "text with {name} slots"}}.
    /// </summary>
    public class LocalizationSettings : ScriptableObject
    {
        public string locale = "en";
        public string table = "Localization";
    }
}
