// Stand-in for the ad SDK wrappers' common part: no ad network; ready after Initialize, an ad "shows" at once.
using DraneTro.Async;

namespace DraneTro.Ads
{
    public abstract class AdsServiceStandIn : IAdsService
    {
        private bool m_initialized;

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
