// Stand-in for the SDK settings asset HockeyAppSettings: nothing read from it.
using UnityEngine;

namespace DraneTro.HockeyApp
{
    public class HockeyAppSettings : ScriptableObject
    {
    }
}
