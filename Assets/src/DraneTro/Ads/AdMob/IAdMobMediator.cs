/*
 * Each method takes an AdMob AdRequest.Builder for one ad format (interstitial, rewarded or
 * banner) and returns a builder, so an implementation can add settings for that format before the
 * caller continues.
 */
using GoogleMobileAds.Api;

namespace DraneTro.Ads.AdMob
{
    public interface IAdMobMediator
    {
        AdRequest.Builder RegisterInterstitialMediator( AdRequest.Builder builder );
        AdRequest.Builder RegisterRewardedMediator( AdRequest.Builder builder );
        AdRequest.Builder RegisterBannerMediator( AdRequest.Builder builder );
    }
}
