/*
 * Page view model holding its panel view-model array inside an IAtom.
 */
using Assets.game.model.shared;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.collection
{
    public interface ICollectionPageViewModel
    {
        IAtom<ICollectionPanelViewModel[]> panels { get; }
    }

}
