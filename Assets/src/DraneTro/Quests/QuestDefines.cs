/*
 * String constants shared by quest definitions and game code, so both use the same keys.
 */
namespace DraneTro.Quests
{
    public static class QuestDefines
    {
        /// <summary>
        /// Passed to ResetQuests; a quest that is not yet unlocked and lists the tag goes back to
        /// zero.
        /// </summary>
        public static class Tags
        {
            public const string EndOfSingleSpeedFlipsRow = "end_of_single_speed_flips_row";
            public const string EndOfGame = "end_of_game";
            public const string EndOfPerfectFlipsRow = "end_of_perfect_flips_row";
        }

        /// <summary>
        /// Matched against a quest's property by IncrementProperty.
        /// </summary>
        public static class Properties
        {
            public const string GameLosses = "game_losses";
            public const string Flips = "flips";
            public const string Score = "score";
        }

        /// <summary>
        /// Labels on an increment; a quest counts the increment only if every one of the quest's
        /// own filters is present.
        /// </summary>
        public static class Filters
        {
            public const string SoCloseFlip = "so_close_flip";
            public const string PerfectFlip = "perfect_flip";
            public const string SlowSpeed = "slow_speed";
            public const string NormalSpeed = "normal_speed";
            public const string FastSpeed = "fast_speed";
            public const string VeryFastSpeed = "very_fast_speed";
        }
    }
}
