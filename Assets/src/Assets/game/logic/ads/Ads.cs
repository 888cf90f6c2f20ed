/*
 * Decides when ads are offered and wraps the ad service calls. A defeat counter gates
 * interstitials, and a count of watched game rewarded ads picks the next gold reward from the
 * config.
 */
using System;
using Assets.game.logic.account;
using Assets.game.model.ads;
using DraneTro.Ads;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.logic.ads
{
    public class Ads
    {
        private readonly AdsDef m_def;
        private readonly IAdsService m_service = Locator.Resolve<IAdsService>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        /// <summary>
        /// Defeats since the last interstitial shown, kept in memory only.
        /// </summary>
        private int m_defeats;
        /// <summary>
        /// Game rewarded ads watched this run, used to step through the reward list.
        /// </summary>
        private int m_gameRewardedCount;

        public Ads(AdsDef def)
        {
            m_def = def;
        }

        /// <summary>
        /// All four rewarded offers share the service's one availability flag.
        /// </summary>
        public bool IsGameRewardedReady { get { return m_service.IsRewardedAdAvailable; } }
        public bool IsRouletteRewardedReady { get { return m_service.IsRewardedAdAvailable; } }
        public bool IsCollectionRewardedReady { get { return m_service.IsRewardedAdAvailable; } }
        public bool IsDailyBonusRewardedReady { get { return m_service.IsRewardedAdAvailable; } }
        public bool IsRewardedAdLoading { get { return m_service.IsRewardedAdLoading; } }

        /// <summary>
        /// Every interstitial_defeats-th defeat offers an interstitial: with 3, the third, sixth...
        /// </summary>
        public bool IsGameInterstitialReady
        {
            // An interstitial_defeats of 0 or less turns the offer off. The count only restarts in
            // ShowGameInterstitial, so an offer that is not taken stays ready on later defeats.
            get { return m_def.interstitialDefeats > 0 && m_defeats >= m_def.interstitialDefeats && m_service.IsInterstitialAdAvailable; }
        }

        public void CheckBanner()
        {
            if (m_service.IsBannerAdAvailable)
                m_service.ShowBanner();
        }

        public void ForceHideBanner()
        {
            m_service.HideBanner(false);
        }

        public void OnGameStarted()
        {
            m_service.CacheInterstitial();
        }

        public void OnGameDefeat()
        {
            m_defeats++;
        }

        /// <summary>
        /// The offer seen on the game screen gets the next rewarded ad loaded.
        /// </summary>
        public void ViewGameRewarded()
        {
            m_service.CacheRewarded();
        }

        /// <summary>
        /// The rewards come in turn, the last one repeating.
        /// </summary>
        public int GetNextGameRewardedAdsReward()
        {
            int[] rewards = m_def.gameRewardedRewards;
            // The count is clamped to the last index. With rewards [10, 20, 50], counts 0 and 1
            // give 10 and 20, and count 5 gives 50. An empty list gives 0.
            return rewards.Length == 0 ? 0 : rewards[Math.Min(m_gameRewardedCount, rewards.Length - 1)];
        }

        public Future ShowGameRewarded(int reward)
        {
            // The count and the gold only change in the Then callback, after the show future
            // succeeds. The reward is the amount passed in, normally read from
            // GetNextGameRewardedAdsReward beforehand.
            return m_service.ShowRewardedAd().Then(() =>
            {
                m_gameRewardedCount++;
                m_account.GiveGoldReward(reward);
            });
        }

        public Future ShowGameInterstitial()
        {
            // The counter is zeroed before the ad is shown, whatever the show's result.
            m_defeats = 0;
            return m_service.ShowInterstitialAd();
        }

        public Future ShowCollectionRewarded()
        {
            return m_service.ShowRewardedAd();
        }

        public Future ShowDailyBonusRewarded()
        {
            return m_service.ShowRewardedAd();
        }

        public Future ShowRouletteRewarded()
        {
            return m_service.ShowRewardedAd();
        }
    }
}
