/*
 * Ad service contract for interstitial, rewarded and banner ads, with availability flags, caching
 * calls and Future-returning show methods for the full-screen formats.
 */
using DraneTro.Async;

namespace DraneTro.Ads
{
    public interface IAdsService
    {
        Future Initialize();
        bool IsInterstitialAdAvailable { get; }
        bool IsRewardedAdAvailable { get; }
        bool IsRewardedAdLoading { get; }
        bool IsBannerAdAvailable { get; }
        void CacheInterstitial();
        void CacheRewarded();
        Future ShowInterstitialAd();
        Future ShowRewardedAd();
        void ShowBanner();
        void HideBanner( bool destroy );
    }
}
