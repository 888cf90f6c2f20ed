using Assets.game.model.shared.award;
using Assets.game.model.shared.store;
using Assets.game.scenes.knifeDetails;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.scenes.commands
{
}
