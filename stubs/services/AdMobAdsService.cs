// Stand-in for the AdMob SDK wrapper: no ad network; ready after Initialize, an ad "shows" at once.
namespace DraneTro.Ads.AdMob
{
    public class AdMobAdsService : AdsServiceStandIn
    {
        public AdMobAdsService(string appId, AdMobAdUnitIDs adUnitIds, bool isTesting)
        {
        }
    }
}
