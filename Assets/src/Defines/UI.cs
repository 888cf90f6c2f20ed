/*
 * UI paths under UI/ for eight screens; ListView and StoreGrabView keep their own UI/ paths in
 * PREFAB constants.
 */
namespace Defines
{
    public static class UI
    {
        public const string Preloader = "UI/Preloader";
        public const string Currencies = "UI/Currencies";
        public const string Game = "UI/Game";
        public const string GameResult = "UI/GameResult";
        public const string GameTutorial = "UI/GameTutorial";
        public const string GameSpeedTutorial = "UI/GameSpeedTutorial";
        public const string VkLeaderboard = "UI/VkLeaderboard";
        public const string VkPromo = "UI/VkPromo";
    }
}
