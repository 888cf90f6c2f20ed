/*
 * Reads five ad-network identifiers from a config node as plain strings, one key each: an app id,
 * three ad unit ids for banner, interstitial and rewarded ads, and one network key.
 */
using OEPFramework;

namespace Assets.game.model.ads
{
    public class AdmobAdsDef
    {
        public readonly string appID;
        public readonly string bannerAdUnitID;
        public readonly string interstitialAdUnitID;
        public readonly string rewardedAdUnitID;
        public readonly string appodealKey;

        public AdmobAdsDef(RawNode node)
        {
            appID = node.GetString("app_id");
            bannerAdUnitID = node.GetString("banner_ad_unit_id");
            interstitialAdUnitID = node.GetString("interstitial_ad_unit_id");
            rewardedAdUnitID = node.GetString("rewarded_ad_unit_id");
            appodealKey = node.GetString("appodeal_key");
        }
    }
}
