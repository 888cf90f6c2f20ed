using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.model.shared;
using Assets.game.model.shared.award;
using Assets.game.model.shared.store;
using Assets.game.scenes.commands;
using Assets.game.views.knifeDetails;
using DraneTro;
using DraneTro.Async;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.knifeDetails
{
}
