/*
 * Plain holder of the game HUD model: speed models, score, speed lock, skill icon, force and the
 * settings and skill click actions.
 */
using System;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.game
{
    internal class GameModel : IGameModel
    {
        public ISpeedModel[] speeds { get; set; }
        public IAtom<string> score { get; set; }
        public IAtom<bool> canChangeSpeed { get; set; }
        public IAtom<Sprite> skillIcon { get; set; }
        public IAtom<float> force { get; set; }
        public Action onSettingsClick { get; set; }
        public Action onSkillClick { get; set; }
    }
}
