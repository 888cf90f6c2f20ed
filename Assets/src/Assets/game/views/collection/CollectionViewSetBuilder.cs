using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.collection
{
}
