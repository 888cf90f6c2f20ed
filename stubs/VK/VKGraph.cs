// Stand-in for VK's servers: the player, 25 friends (3 play the game), 2 other players, a group.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using VK.Sdk.Api.Model;

namespace VK.Sdk
{
    internal static class VKGraph
    {
        public const string ME = "100";
        public const int GROUP_ID = 7654321;
        public const string BAD_PARAM = "errorCode=100&errorMessage=Invalid parameter";

        private static readonly string[] s_firstNames = "Anna Boris Vera Gleb Daria".Split();
        private static readonly string[] s_lastNames = "Kim Li Tsoi Pak Han".Split();

        /// <summary>
        /// The player, three friends (102, 109, 117) and two non-friends (200, 201) have scores,
        /// and HasGame counts only these as players.
        /// </summary>
        public static readonly Dictionary<string, int> scores = new Dictionary<string, int>
        {
            { ME, 120 }, { "102", 340 }, { "109", 75 }, { "117", 210 }, { "200", 500 }, { "201", 40 }
        };

        public static readonly VKUser[] friends = Enumerable.Range(0, 25)
            .Select(i => User((101 + i).ToString(), s_firstNames[i % 5], s_lastNames[i / 5])).ToArray();

        public static readonly VKUser[] users = friends
            .Concat(new[] { User(ME, "Alex", "Volkov"), User("200", "Maria", "Top"), User("201", "Oleg", "Novik") }).ToArray();

        public static bool joined
        {
            get { return PlayerPrefs.GetString("VKSdk.joined") == "1"; }
            set { PlayerPrefs.SetString("VKSdk.joined", value ? "1" : "0"); }
        }

        public static bool HasGame(VKUser user) => scores.ContainsKey(user.id);

        public static string Json(object response) => JsonConvert.SerializeObject(new { response });

        private static VKUser User(string id, string firstName, string lastName)
        {
            return new VKUser { id = id, first_name = firstName, last_name = lastName, photo_50 = "https://vk.example/" + id + "_50.jpg" };
        }
    }
}
