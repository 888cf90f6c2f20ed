// Stand-in for the Unity engine (Application, Screen): a fixed phone screen; data path from StandIn.Host; OpenURL only logs.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                var path = Path.GetFullPath(StandIn.Host.dataPath);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string productName => "Knife";

        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }
}
