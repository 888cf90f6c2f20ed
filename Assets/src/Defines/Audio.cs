/*
 * Resource paths of the game's audio clips. PATHS lists each path once: the five single clips
 * first, then the four fly loops.
 */
namespace Defines
{
    public static class Audio
    {
        public const string MENU_THEME = "System/Audio/menu_theme";
        public const string KNIFE_THROW = "System/Audio/knife_throw";
        public const string KNIFE_GROUND_FAIL = "System/Audio/knife_ground_fail";
        public const string KNIFE_GROUND_SUCCESS = "System/Audio/knife_ground_success";
        public const string PERFECT_FLIP = "System/Audio/perfect_flip";

        /// <summary>
        /// One fly loop per knife mode, in KnifeUtils.AllKnifeModes order.
        /// </summary>
        public static readonly string[] KNIFE_FLY =
        {
            "System/Audio/knife_fly_0", "System/Audio/knife_fly_1", "System/Audio/knife_fly_2", "System/Audio/knife_fly_3"
        };

        /// <summary>
        /// PATHS names the KNIFE_FLY entries by index instead of reading the whole array, so a
        /// fifth fly loop would be missing here unless it is added by hand.
        /// </summary>
        public static readonly string[] PATHS =
        {
            MENU_THEME, KNIFE_THROW, KNIFE_GROUND_FAIL, KNIFE_GROUND_SUCCESS, PERFECT_FLIP,
            KNIFE_FLY[0], KNIFE_FLY[1], KNIFE_FLY[2], KNIFE_FLY[3]
        };
    }
}
