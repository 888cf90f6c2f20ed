using Assets.game.model.shared;
using Assets.game.views.commons;
using DraneTro.async;
using DraneTro.Async;
using DraneTro.Unity;
using DraneTro.Unity.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
}
