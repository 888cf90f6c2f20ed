using Assets.game.logic.account;
using Assets.game.model.awardset;
using Assets.game.model.shared;
using Assets.game.view.common;
using Assets.game.view.grab;
using Assets.game.view.shop;
using Assets.game.views.commons;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.knifeDetails
{
}
