/*
 * Config section names. All lists fourteen of the fifteen names, each once, and leaves out
 * AdsAdmob.
 */
namespace Defines
{
    public static class Config
    {
        /// <summary>
        /// Values are lowercase snake_case keys that don't always match the constant names, e.g.
        /// StandaloneInputSettings holds "standalone_input".
        /// </summary>
        public const string Settings = "settings";
        public const string Knives = "knives";
        public const string Levels = "levels";
        public const string KnifeSets = "knife_sets";
        public const string Account = "account";
        public const string Ads = "ads";
        public const string AdsAdmob = "ads_admob";
        public const string Store = "store";
        public const string Quests = "quests";
        public const string Starterpack = "starterpack";
        public const string DailyBonus = "daily_bonus";
        public const string Roulette = "roulette";
        public const string VkPromo = "vkpromo";
        public const string StandaloneInputSettings = "standalone_input";
        public const string Iap = "iap";

        /// <summary>
        /// Everything WebConfig downloads at startup; AdsAdmob is read before the download, from the bundled config.
        /// </summary>
        public static readonly string[] All =
        {
            Settings, Knives, Levels, KnifeSets, Account, Ads, Store, Quests, Starterpack, DailyBonus, Roulette, VkPromo,
            StandaloneInputSettings, Iap
        };
    }
}
