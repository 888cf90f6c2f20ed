// Stand-in for the VK SDK's model type VKAppArrayResponse.
using System;

namespace VK.Sdk.Api.Model
{
    [Serializable]
    public class VKAppArrayResponse
    {
        public Apps response;

        [Serializable]
        public class Apps
        {
            public int count;
            public App[] items;
        }

        [Serializable]
        public class App
        {
            public string[] friends;
        }
    }
}
