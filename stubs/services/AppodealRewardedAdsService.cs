// Stand-in for the Appodeal SDK wrapper: no ad network; ready after Initialize, an ad "shows" at once.
using DraneTro.Async;

namespace DraneTro.Ads.Appodeal
{
    public class AppodealRewardedAdsService : IAdsService
    {
        private bool m_initialized;

        public AppodealRewardedAdsService(string appKey, bool isTesting)
        {
        }

        public bool IsInterstitialAdAvailable => m_initialized;
        public bool IsRewardedAdAvailable => m_initialized;
        public bool IsRewardedAdLoading => false;
        public bool IsBannerAdAvailable => m_initialized;

        public Future Initialize()
        {
            m_initialized = true;
            return Future.Value();
        }

        public void CacheInterstitial() { }
        public void CacheRewarded() { }
        public Future ShowInterstitialAd() => Future.Value();
        public Future ShowRewardedAd() => Future.Value();
        public void ShowBanner() { }
        public void HideBanner(bool destroy) { }
    }
}
