using UnityEngine;

namespace Assets.game.scenes
{
    /// <summary>
    /// The app's own settings (Resources System/App). Server addresses left empty keep the game offline.
    /// </summary>
    internal class AppSettings : ScriptableObject
    {
        public string[] resourceAtlases;
        public string progressPath = "progress.json";
        public string progressCryptKey;
        public string updateLink;
        public string hockeyAppID;
        public string applicationName;
        public string applicationBuild;
        public string dataCryptKey;
        public string serverConfigUrl;
        public string serverVersionUrl;
        public string serverApiUrl;
        public string serverCryptKey;
    }
}
