// Stand-in for the HockeyApp crash-report wrapper: sends nothing.
using UnityEngine;

namespace DraneTro.HockeyApp
{
    public class HockeyAppService
    {
        public HockeyAppService(string appId, HockeyAppSettings settings)
        {
            Debug.Log("HockeyApp: no crash reports sent for " + appId);
        }
    }
}
