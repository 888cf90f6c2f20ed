/*
 * Implements IAdsService by routing every call to the service for its ad kind: interstitial calls
 * go to the first slot, rewarded calls to the second and banner calls to the third. Only
 * Initialize touches more than one service. It chains the Initialize calls of the distinct
 * services, so one instance passed for several kinds is initialized once.
 */
using System.Linq;
using DraneTro.Async;

namespace DraneTro.Ads
{
    /// <summary>
    /// Routes each ad kind to its own service: interstitials, rewarded ads, banners.
    /// </summary>
    public class AdsServiceProxy : IAdsService
    {
        private readonly IAdsService m_interstitial;
        private readonly IAdsService m_rewarded;
        private readonly IAdsService m_banner;

        public AdsServiceProxy(IAdsService interstitial, IAdsService rewarded, IAdsService banner)
        {
            m_interstitial = interstitial;
            m_rewarded = rewarded;
            m_banner = banner;
        }

        public bool IsInterstitialAdAvailable => m_interstitial.IsInterstitialAdAvailable;
        public bool IsRewardedAdAvailable => m_rewarded.IsRewardedAdAvailable;
        public bool IsRewardedAdLoading => m_rewarded.IsRewardedAdLoading;
        public bool IsBannerAdAvailable => m_banner.IsBannerAdAvailable;

        /// <summary>
        /// A service filling several slots is initialized once.
        /// </summary>
        public Future Initialize()
        {
            var future = Future.Value();
            // Distinct keeps first-seen order, and compares by reference unless a service
            // overrides Equals; e.g. (a, a, b) initializes a and then b.
            foreach (var service in new[] { m_interstitial, m_rewarded, m_banner }.Distinct())
                future = future.Then(() => service.Initialize());
            return future;
        }

        public void CacheInterstitial()
        {
            m_interstitial.CacheInterstitial();
        }

        public void CacheRewarded()
        {
            m_rewarded.CacheRewarded();
        }

        public Future ShowInterstitialAd()
        {
            return m_interstitial.ShowInterstitialAd();
        }

        public Future ShowRewardedAd()
        {
            return m_rewarded.ShowRewardedAd();
        }

        public void ShowBanner()
        {
            m_banner.ShowBanner();
        }

        public void HideBanner(bool destroy)
        {
            m_banner.HideBanner(destroy);
        }
    }
}
