// Stand-in for the VK SDK's model type VKUserResponse.
using System;

namespace VK.Sdk.Api.Model
{
    [Serializable]
    public class VKUserResponse
    {
        public VKUser[] response;
    }
}
