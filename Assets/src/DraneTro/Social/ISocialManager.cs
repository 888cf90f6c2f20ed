/*
 * Declares the social-platform contract covering sign-in, tokens, achievements and leaderboards.
 * Most operations return Future or Future<T>, while the achievements array and GetAchievement
 * answer synchronously. The enums above the interface name the error kinds and the leaderboard
 * query options.
 */
using System;
using DraneTro.Async;

namespace DraneTro.Social
{
    public enum SocialErrorCode
    {
        AuthenticationFailed,
        GetTokenFailed,
    }

    /// <summary>
    /// The leaderboard enums start at 1, so an uninitialised value of 0 matches none of their
    /// members.
    /// </summary>
    public enum SocialLeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    public enum SocialLeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    public enum SocialLeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }

    public interface ISocialManager
    {
        string userId { get; }
        bool isAuthenticated { get; }
        SocialAchievement[] achievements { get; }
        /// <summary>
        /// Each hook returns a Future, so a registered step can itself be asynchronous.
        /// </summary>
        void AddAfterAuthHook( Func<Future> hook );
        Future Authenticate( bool silent );
        Future LogOut();
        Future<string> GetToken();
        SocialAchievement GetAchievement( string achievementID );
        Future LoadAchievements();
        Future SetAchievementSteps( string achievementID, int steps );
        /// <summary>
        /// If loadUsersInfo is omitted, false is passed.
        /// </summary>
        Future<SocialLeaderboardTable> GetScore( string leaderboardID, SocialLeaderboardStart start,
                                                 int rowCount, SocialLeaderboardCollection collection,
                                                 SocialLeaderboardTimeSpan timeSpan,
                                                 bool loadUsersInfo = false );
        Future ReportScore( string leaderboardID, int score, string tag );
        Future ShowNativeLeaderboardUI( string leaderboardID );
        Future ShowNativeAchievementsUI();
    }
}
