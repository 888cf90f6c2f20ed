/*
 * Holds the AdMob ad unit ID strings for banner, interstitial and rewarded ads.
 */
namespace DraneTro.Ads.AdMob
{
	public class AdMobAdUnitIDs
	{
		public string banner { get; set; }
		public string interstitial { get; set; }
		public string rewarded { get; set; }
	}
}
