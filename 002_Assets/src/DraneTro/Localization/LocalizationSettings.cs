using UnityEngine;

namespace DraneTro.Localization
{
    // table: Resources path of a JSON text asset {"<locale>": {"KEY": "text with {name} slots"}}.
    public class LocalizationSettings : ScriptableObject
    {
        public string locale = "en";
        public string table = "Localization";
    }
}
