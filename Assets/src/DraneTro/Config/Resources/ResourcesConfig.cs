using OEPFramework;
using UnityEngine;

namespace DraneTro.Config.Resources
{
    /// <summary>
    /// The configs bundled with the build: JSON text assets and ScriptableObjects at Resources "Configs/<key>".
    /// </summary>
    public class ResourcesConfig : IConfig
    {
        public const string Folder = "Configs/";

        public ResourcesConfig(string applicationName)
        {
        }

        public string Get(string key)
        {
            var asset = UnityEngine.Resources.Load<TextAsset>(Folder + key);
            return asset != null ? asset.text : null;
        }

        public RawNode GetRawNode(string key)
        {
            return RawNode.Parse(Get(key));
        }

        public T GetScriptableObject<T>(string key) where T : ScriptableObject
        {
            return UnityEngine.Resources.Load<T>(Folder + key);
        }
    }
}
