/*
 * Empty implementation of IGameSpeedTutorialModel, used as the speed tutorial view's model.
 */
using Assets.game.views.gameSpeedTutorial;
using DraneTro.Async;
using DraneTro.Localization;
using UnityEngine;

namespace Assets.game.scenes.game
{
    internal class GameSpeedTutorialModel : IGameSpeedTutorialModel
    {
    }
}
