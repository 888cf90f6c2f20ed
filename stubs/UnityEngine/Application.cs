// Stand-in for the Unity engine (Application, Screen): a fixed phone screen; data path from StandIn.Host; OpenURL only logs.
using System.IO;

namespace UnityEngine;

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
    public static string version => "1.0";
    public static RuntimePlatform platform => RuntimePlatform.Android;
    public static bool isEditor => false;

    public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

    public static void Quit()
    {
        Debug.Log("Application.Quit");
        StandIn.Host.Quit();
    }
}

public static class Screen
{
    public static int width => 1080;
    public static int height => 1920;
    public static float dpi => 420;
}
