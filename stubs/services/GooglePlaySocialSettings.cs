// Stand-in for the SDK settings asset GooglePlaySocialSettings: nothing read from it.
using UnityEngine;

namespace DraneTro.Social.GooglePlay
{
    public class GooglePlaySocialSettings : ScriptableObject
    {
    }
}
