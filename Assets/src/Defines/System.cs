/*
 * Resource paths under System/ for app-level objects. Inside namespace Defines the name System
 * means this class, so code there needs global::System to reach the .NET namespace.
 */
namespace Defines
{
    public static class System
    {
        public const string App = "System/App";
        public const string Localization = "System/Localization";
        public const string HockeyApp = "System/HockeyApp";
        public const string UnityStore = "System/UnityStore";
        public const string QuestSystem = "System/QuestSystem";
        public const string GooglePlay = "System/GooglePlay";
        public const string UnityCloudBuildManifest = "System/UnityCloudBuildManifest";
    }
}
