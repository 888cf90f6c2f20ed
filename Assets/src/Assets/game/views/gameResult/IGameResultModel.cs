/*
 * Read-only contract for the result screen: text atoms for the scores, quest and ad award, flags
 * for the roulette, ads and quest skipping, a skill-ad icon, and six click callbacks that
 * GameResultView binds to its buttons.
 */
using System;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.gameResult
{
    public interface IGameResultModel
    {
        IAtom<bool> canSpinRoulette { get; }
        IAtom<bool> isAdsAvailable { get; }
        IAtom<Sprite> skillAdsIcon { get; }
        IAtom<string> bestScore { get; }
        IAtom<string> adsAward { get; }
        IAtom<string> score { get; }
        IAtom<string> questTitle { get; }
        IAtom<string> questText { get; }
        IAtom<string> questNumber { get; }
        IAtom<float> questProgress { get; }
        IAtom<bool> questCanClose { get; }
        Action onCollectionClick { get; }
        Action onRouletteClick { get; }
        Action onMenuClick { get; }
        Action onPlayClick { get; }
        Action onAdsClick { get; }
        Action onQuestSkip { get; }
    }
}
