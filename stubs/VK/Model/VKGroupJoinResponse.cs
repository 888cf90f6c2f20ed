// Stand-in for the VK SDK's model type VKGroupJoinResponse.
using System;

namespace VK.Sdk.Api.Model
{
    [Serializable]
    public class VKGroupJoinResponse
    {
        public int response;
    }
}
