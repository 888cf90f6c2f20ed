/*
 * Reporting hooks for knife speed changes, watched interstitial and rewarded ads, daily bonus
 * grabs, and the start and end of the two tutorials.
 */
using Assets.game.model.knife;

namespace Assets.game.logic.analytics
{
    public interface IAnalytics
    {
        void ChangeSpeed(KnifeMode mode);
        void WatchInterstitialAd();
        void WatchGameRewardedAd(int reward);
        void WatchDailyBonusRewardedAd();
        void GrabDailyBonus();
        void GameTutorialStarted();
        void GameTutorialCompleted();
        void KnifeSpeedTutorialStarted();
        void KnifeSpeedTutorialCompleted();
    }
}
