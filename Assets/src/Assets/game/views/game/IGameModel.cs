/*
 * Contract for the game screen's model: speed buttons, score text, skill icon, speed-change flag
 * and two click callbacks.
 */
using System;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.game
{
    public interface IGameModel
    {
        ISpeedModel[] speeds { get; }
        IAtom<string> score { get; }
        IAtom<bool> canChangeSpeed { get; }
        IAtom<Sprite> skillIcon { get; }
        Action onSettingsClick { get; }
        Action onSkillClick { get; }
    }
}
