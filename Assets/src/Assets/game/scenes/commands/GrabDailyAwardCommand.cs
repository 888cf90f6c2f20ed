/*
 * Claims the daily bonus. It takes the reward, credits its gold, and shows a grab screen. It then
 * offers to credit the same gold again for watching a rewarded ad. The reward object is passed
 * down the chain so the ad step can repeat the exact amount. The ad offer appears only when a
 * daily-bonus ad is ready, and it uses an alert that cannot be dismissed with Cancel.
 */
using DraneTro.Unity;
using DraneTro.Async;
using DraneTro.Localization;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.account;
using Assets.game.logic.dailyBonus;
using Assets.game.logic.tutorial;
using Assets.game.model.shared.award;

namespace Assets.game.scenes.commands
{
    internal class GrabDailyAwardCommand
    {
        private readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        private readonly DailyBonus m_dailyBonus = Locator.Resolve<DailyBonus>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly Tutorial m_tutorial = Locator.Resolve<Tutorial>();
        private Ads m_ads = Locator.Resolve<Ads>();
        private readonly IAppRouter m_router = Locator.Resolve<IAppRouter>();

        public Future Execute()
        {
            return Future.Value().Then(() =>
            {
                return m_dailyBonus.Take();
            }).Then((DailyBonusReward reward) =>
            {
                m_account.GiveGoldReward(reward.gold);
                string title = Localization.Localize("YOUR_AWARD");
                return m_router.OpenGrab(title, AwardDef.NewGoldAward(reward.gold)).Then(() =>
                {
                    // Passes the reward on after the grab future completes, so the next step knows
                    // the gold amount.
                    return Future.Value(reward);
                });
            }).Then((DailyBonusReward reward) =>
            {
                if (m_ads.IsDailyBonusRewardedReady == false)
                {
                    return Future.Value();
                }

                string title = Localization.Localize("DAILYREWARD_ADS_TITLE");
                string message = Localization.Localize("DAILYREWARD_ADS_DESC");
                string positive = Localization.Localize("DAILYREWARD_ADS_OK");
                string negative = Localization.Localize("DAILYREWARD_ADS_NO");
                return m_router.Alert(title, message, cancellable: false, positive: positive, negative: negative).Then((button) =>
                {
                    // Negative, or Close (which maps to Cancel), ends the command with nothing
                    // extra.
                    if (button != AlertButton.Positive)
                    {
                        return Future.Value();
                    }
                    // A cancelled ad is swallowed by the trailing Catch, so the command still
                    // completes, without the second credit or analytics call.
                    return m_ads.ShowDailyBonusRewarded().Then(() =>
                    {
                        // This is the second credit of the same amount. For example, a 50-gold
                        // bonus becomes 100 in total.
                        m_account.GiveGoldReward(reward.gold);
                        m_analytics.WatchDailyBonusRewardedAd();
                        return m_router.OpenGrab(Localization.Localize("YOUR_AWARD"), AwardDef.NewGoldAward(reward.gold));
                    }).Catch<System.OperationCanceledException>();
                });
            });
        }
    }
}
