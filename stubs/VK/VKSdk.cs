// Stand-in for the VK SDK: signs in VKGraph's player on a later frame; the token is kept in PlayerPrefs.
using System;
using UnityEngine;

namespace VK.Sdk
{
    public static class VKSdk
    {
        private const string TOKEN_KEY = "VKSdk.token";

        internal static int appId { get; private set; }

        public static event Action onLoginResult;
        public static event Action<VKError> onLoginError;

        public static string[] Scopes => new[] { "friends", "groups" };

        public static void Initialize(int id, string apiVersion) => appId = id;
        public static bool IsLoggedIn() => PlayerPrefs.HasKey(TOKEN_KEY);
        public static string GetAccessToken() => PlayerPrefs.GetString(TOKEN_KEY, null);
        public static string GetUserId() => IsLoggedIn() ? VKGraph.ME : null;
        public static void Logout() => PlayerPrefs.DeleteKey(TOKEN_KEY);

        /// <summary>
        /// Sign-in always succeeds here with no login screen and onLoginError is never raised; VK's
        /// real sign-in asks the user and can fail.
        /// </summary>
        public static void Login(string[] scopes)
        {
            VKRunner.Post(() =>
            {
                PlayerPrefs.SetString(TOKEN_KEY, "vk." + appId + "." + VKGraph.ME + "." + string.Join(",", scopes));
                onLoginResult?.Invoke();
            });
        }
    }
}
