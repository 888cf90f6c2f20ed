using Assets.game.logic.account;
using Assets.game.model.shared;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.knifeDetails
{
}
