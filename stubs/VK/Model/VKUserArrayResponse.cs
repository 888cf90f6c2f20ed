// Stand-in for the VK SDK's model type VKUserArrayResponse.
using System;

namespace VK.Sdk.Api.Model
{
    [Serializable]
    public class VKUserArrayResponse
    {
        public Users response;

        [Serializable]
        public class Users
        {
            public int count;
            public VKUser[] items;
        }
    }
}
