// Stand-in for the VK SDK's model type VKGroupResponse.
using System;

namespace VK.Sdk.Api.Model
{
    [Serializable]
    public class VKGroupResponse
    {
        public Membership response;

        [Serializable]
        public class Membership
        {
            public int member;
        }
    }
}
