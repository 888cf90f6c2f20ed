/*
 * Reads configuration by key as text, as a RawNode, or as a ScriptableObject.
 */
using OEPFramework;
using UnityEngine;

namespace DraneTro.Config
{
    public interface IConfig
    {
        string Get(string key);
        RawNode GetRawNode(string key);
        T GetScriptableObject<T>(string key) where T : ScriptableObject;
    }
}
