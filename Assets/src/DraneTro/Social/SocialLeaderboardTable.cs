/*
 * A plain class holding one public string field, leaderboardID.
 */
namespace DraneTro.Social
{
    public class SocialLeaderboardTable
    {
        public string leaderboardID;
    }
}
