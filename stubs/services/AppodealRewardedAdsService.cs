// Stand-in for the Appodeal SDK wrapper: no ad network; ready after Initialize, an ad "shows" at once.
namespace DraneTro.Ads.Appodeal
{
    public class AppodealRewardedAdsService : AdsServiceStandIn
    {
        public AppodealRewardedAdsService(string appKey, bool isTesting)
        {
        }
    }
}
