/*
 * Collection page bound to the levels model; all its behavior comes from CollectionPageView.
 */
using UnityEngine;
using DraneTro.Async;

namespace Assets.game.views.collection
{
    public sealed class CollectionLevelsView: CollectionPageView<ICollectionLevelsViewModel>
    {
    }
}
