/*
 * Holds one daily-bonus award setting read from a config node: the interval in minutes, the
 * minimum award and the roulette percent.
 */
using OEPFramework;

namespace Assets.game.model.dailyBonus
{
	public class DailyBonusAwardDef
	{
		public int intervalMinutes;
		public int awardMin;
		public float awardRoulettePercent;

		public DailyBonusAwardDef (RawNode config)
		{
			intervalMinutes = config.GetInt ("interval_minutes");
			awardMin = config.GetInt ("award_min");
			awardRoulettePercent = config.GetFloat ("award_roulette_percent");
		}
	}
}
