/*
 * Names of the game, speed and social connect tutorials.
 */
namespace Defines
{
    public static class Tutorial
    {
        public const string Game = "game";
        public const string GameSpeed = "game_speed";
        public const string SocialConnect = "social_connect";
    }
}
