using Assets.game.model.shared;
using DraneTro.Async;
using DraneTro.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
}
