// Stand-in for the Google Play Games wrapper: signs in a local player at once; nothing is sent.
using System;
using System.Collections.Generic;
using DraneTro.Async;

namespace DraneTro.Social.GooglePlay
{
    public class GooglePlaySocialManager : ISocialManager
    {
        private readonly List<Func<Future>> m_afterAuthHooks = new List<Func<Future>>();

        public GooglePlaySocialManager(GooglePlaySocialSettings settings)
        {
        }

        public string userId { get; private set; }
        public bool isAuthenticated => userId != null;
        public SocialAchievement[] achievements => new SocialAchievement[0];

        public void AddAfterAuthHook(Func<Future> hook) => m_afterAuthHooks.Add(hook);

        public Future Authenticate(bool silent)
        {
            if (isAuthenticated)
                return Future.Value();
            userId = "local_player";
            return Future.ForEach(m_afterAuthHooks.ToArray(), hook => hook());
        }

        public Future LogOut()
        {
            userId = null;
            return Future.Value();
        }

        public Future<string> GetToken() => Future.Value(isAuthenticated ? "token_" + userId : null);

        public SocialAchievement GetAchievement(string achievementID) => null;
        public Future LoadAchievements() => Future.Value();
        public Future SetAchievementSteps(string achievementID, int steps) => Future.Value();
        public Future ReportScore(string leaderboardID, int score, string tag) => Future.Value();
        public Future ShowNativeLeaderboardUI(string leaderboardID) => Future.Value();
        public Future ShowNativeAchievementsUI() => Future.Value();

        public Future<SocialLeaderboardTable> GetScore(string leaderboardID, SocialLeaderboardStart start, int rowCount,
            SocialLeaderboardCollection collection, SocialLeaderboardTimeSpan timeSpan, bool loadUsersInfo = false)
        {
            return Future.Value(new SocialLeaderboardTable { leaderboardID = leaderboardID });
        }
    }
}
