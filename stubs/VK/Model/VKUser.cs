// Stand-in for the VK SDK's model type VKUser.
using System;

namespace VK.Sdk.Api.Model
{
    [Serializable]
    public class VKUser
    {
        public string id;
        public string first_name;
        public string last_name;
        public string photo_50;
    }
}
