using Assets.game.logic.ads;
using Assets.game.model.shared;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.scenes.loading
{
}
