/*
 * Tracks a bonus that becomes ready once the current award's interval has passed since the last
 * take, keeping the last take time and a first-time flag in storage. timeLeft derives the
 * remaining wait, and hasBonus is true when it reaches zero; Take then restarts the wait and
 * returns gold.
 */
using System;

using Assets.game.logic.account;
using Assets.game.logic.analytics;
using DraneTro.Async;
using DraneTro.Storage;
using DraneTro.Unity;
using Assets.game.model.dailyBonus;

namespace Assets.game.logic.dailyBonus
{
	public class DailyBonus
	{
		public IAtom<bool> hasBonus { get; private set; }
		public IAtom<TimeSpan> timeLeft { get; private set; }
		
		private readonly DailyBonusDef m_def;
		private readonly IStorage m_storage = Locator.Resolve<IStorage>();
		private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
		private readonly IAccount m_account = Locator.Resolve<IAccount>();
		private TimerAtom m_timer;
		private Atom<bool> m_isFirst;
		private Atom<DateTime> m_lastTime;
		
		
		public DailyBonus(DailyBonusDef def)
		{
			m_def = def;
			m_timer = new TimerAtom(1.0f);
			m_isFirst = AtomStorage.BoolValue(m_storage, "dbf", true);
			m_lastTime = AtomStorage.DateTimeValue(m_storage, "dbl", default(DateTime));
			
			// If no time is stored, it becomes now, so a new player waits one full interval unless
			// GrantFirst backdates it.
			if (m_lastTime.value == default(DateTime))
			{
				m_lastTime.value = DateTime.Now;
			}
			
			hasBonus = Atom.Func(() => timeLeft.value == TimeSpan.Zero);
			timeLeft = Atom.Func(() =>
			{
				m_timer.Get();
				var diff = DateTime.Now - m_lastTime.value;
				var interval = TimeSpan.FromMinutes(GetAward().intervalMinutes);
				// Example: a 60-minute interval with the last take 45 minutes ago gives 15
				// minutes; 70 minutes ago gives zero.
				return diff >= interval ? TimeSpan.Zero : interval - diff;
			});
		}
		
		private DailyBonusAwardDef GetAward()
		{
			return m_isFirst.value ? m_def.firstAward : m_def.defaultAward;
		}
		
		
		public void GrantFirst()
		{
			if (!m_isFirst.value)
			{
				return;
			}
			
			// Backdating by one full interval makes the first bonus ready at once, and unlike
			// MinValue (the "no stored time" default) it survives a restart.
			m_lastTime.value = DateTime.Now - TimeSpan.FromMinutes(GetAward().intervalMinutes);
		}
		
		public Future<DailyBonusReward> Take()
		{
			return Future.Sync(() =>
				{
					if (!hasBonus.value)
					{
						throw new InvalidOperationException("No bonus");
					}
					
					// The award is picked before the first flag is cleared, so the first take pays
					// firstAward.
					var currentAward = GetAward();
					m_lastTime.value = DateTime.Now;
					
					if (m_isFirst.value)
					{
						m_isFirst.value = false;
					}
					
					m_analytics.GrabDailyBonus();
					
					// Example: a fee of 200 and a percent of 0.5 give 100 after truncation, raised
					// to awardMin if that is larger.
					var gold = Math.Max(currentAward.awardMin, (int) (m_account.spinGoldFee.value * currentAward.awardRoulettePercent));
					return new DailyBonusReward
					{
						gold = gold
					};
				}
			);
		}
	}
}
