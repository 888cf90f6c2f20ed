/*
 * Reads the first and default daily-bonus award settings from the config node's "first" and
 * "default" children.
 */
using OEPFramework;

namespace Assets.game.model.dailyBonus
{
	public class DailyBonusDef
	{
		public DailyBonusAwardDef firstAward;
		public DailyBonusAwardDef defaultAward;

		public DailyBonusDef (RawNode config)
		{
			firstAward = new DailyBonusAwardDef (config.GetNode ("first"));
			defaultAward = new DailyBonusAwardDef (config.GetNode ("default"));
		}
	}
}
