/*
 * The three states an AdMob ad can be in: ready, loading or disabled.
 */
namespace DraneTro.Ads.AdMob
{
    public enum AdMobAdsState
    {
        Ready,
        Loading,
        Disabled
    }
}
