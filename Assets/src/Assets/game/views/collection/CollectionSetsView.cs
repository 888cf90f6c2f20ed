/*
 * Collection page bound to the sets model; all its behavior comes from CollectionPageView.
 */
using UnityEngine;
using DraneTro.Async;

namespace Assets.game.views.collection
{
    public sealed class CollectionSetsView: CollectionPageView<ICollectionSetsViewModel>
    {
    }
}
