// Stand-in for the AppMetrica analytics wrapper: sends nothing; logs each event.
using Assets.game.model.knife;
using UnityEngine;

namespace Assets.game.logic.analytics.AppMetrica
{
    public class AppMetricaAnalytics : IAnalytics
    {
        public void ChangeSpeed(KnifeMode mode) => Report("ChangeSpeed", mode);
        public void WatchInterstitialAd() => Report("WatchInterstitialAd");
        public void WatchGameRewardedAd(int reward) => Report("WatchGameRewardedAd", reward);
        public void WatchDailyBonusRewardedAd() => Report("WatchDailyBonusRewardedAd");
        public void GrabDailyBonus() => Report("GrabDailyBonus");
        public void GameTutorialStarted() => Report("GameTutorialStarted");
        public void GameTutorialCompleted() => Report("GameTutorialCompleted");
        public void KnifeSpeedTutorialStarted() => Report("KnifeSpeedTutorialStarted");
        public void KnifeSpeedTutorialCompleted() => Report("KnifeSpeedTutorialCompleted");

        private static void Report(string name, object value = null) => Debug.Log("AppMetrica: " + name + " " + value);
    }
}
