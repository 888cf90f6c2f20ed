// Stand-in for the VK SDK's API methods: each answer is computed from VKGraph and the request.
using System.Linq;
using VK.Sdk.Api.Model;
using G = VK.Sdk.VKGraph;

namespace VK.Sdk
{
    public static class VKApi
    {
        public static class apps
        {
            public static VKRequest get(int appId, string platform, bool extended, bool returnFriends, string[] fields, string nameCase)
            {
                return new VKRequest(() =>
                {
                    var friends = returnFriends ? G.friends.Where(G.HasGame).Select(u => u.id).ToArray() : null;
                    var items = appId == VKSdk.appId ? new[] { new { friends } } : new object[0];
                    return G.Json(new { count = items.Length, items });
                });
            }

            public static VKRequest getLeaderboard(string type, bool global, bool extended)
            {
                // Only "score" is accepted here; VK's apps.getLeaderboard also takes "level" and
                // "points".
                return new VKRequest(() => type != "score" ? G.BAD_PARAM : Users(G.users
                    .Where(u => G.HasGame(u) && (global || u.id == G.ME || G.friends.Contains(u)))
                    .OrderByDescending(u => G.scores[u.id]).ToArray(), 0, int.MaxValue));
            }

            /// <summary>
            /// "invite": friends who don't have the game; "request": friends who do.
            /// </summary>
            public static VKRequest getFriendsList(bool extended, int count, int offset, string type, string[] fields)
            {
                return new VKRequest(() => Users(G.friends.Where(u => G.HasGame(u) == (type == "request")).ToArray(), offset, count));
            }

            public static VKRequest sendRequest(string userId, string text, string type, string name, string key, bool separate)
            {
                return new VKRequest(() => G.friends.Any(u => u.id == userId) ? G.Json(1) : G.BAD_PARAM);
            }

            private static string Users(VKUser[] all, int offset, int count)
            {
                return G.Json(new { count = all.Length, items = all.Skip(offset).Take(count) });
            }
        }

        public static class groups
        {
            /// <summary>
            /// The players of the game are members; the player becomes one by joining.
            /// </summary>
            public static VKRequest isMember(int groupId, string userId)
            {
                return new VKRequest(() => groupId != G.GROUP_ID ? G.BAD_PARAM
                    : G.Json(new { member = (userId == G.ME ? G.joined : G.scores.ContainsKey(userId)) ? 1 : 0 }));
            }

            public static VKRequest join(int groupId)
            {
                return new VKRequest(() =>
                {
                    if (groupId != G.GROUP_ID)
                        return G.BAD_PARAM;
                    G.joined = true;
                    return G.Json(1);
                });
            }
        }

        public static class users
        {
            /// <summary>
            /// No ids: the signed-in player, as in VK.
            /// </summary>
            public static VKRequest get(string userIds, string[] fields, string nameCase)
            {
                // Fields and name case are ignored, so every user comes back with photo_50 filled
                // and names as stored; VK returns only the requested fields and declines names by
                // nameCase.
                var ids = (userIds ?? G.ME).Split(',');
                return new VKRequest(() => G.Json(ids.SelectMany(id => G.users.Where(u => u.id == id.Trim()))));
            }
        }
    }
}
