/*
 * Settable IGameResultModel that holds the result screen's state: score texts, quest title,
 * number, text, progress and close flag, the ad and roulette flags, a skill-ad icon, and the six
 * callbacks that GameResultView attaches to its buttons. It only stores values.
 */
using System;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.gameResult
{
    internal class GameResultModel : IGameResultModel
    {
        public IAtom<bool> canSpinRoulette { get; set; }
        public IAtom<bool> isAdsAvailable { get; set; }
        public IAtom<Sprite> skillAdsIcon { get; set; }
        public IAtom<string> bestScore { get; set; }
        public IAtom<string> adsAward { get; set; }
        public IAtom<string> score { get; set; }
        public IAtom<string> questTitle { get; set; }
        public IAtom<string> questText { get; set; }
        public IAtom<string> questNumber { get; set; }
        /// <summary>
        /// Fraction of the quest done; GameResultView shows it as a whole percent, so 0.5 reads as
        /// 50.
        /// </summary>
        public IAtom<float> questProgress { get; set; }
        public IAtom<bool> questCanClose { get; set; }
        public Action onCollectionClick { get; set; }
        public Action onRouletteClick { get; set; }
        public Action onMenuClick { get; set; }
        public Action onPlayClick { get; set; }
        public Action onAdsClick { get; set; }
        public Action onQuestSkip { get; set; }
    }
}
