/*
 * Groups the knives, levels and sets sub-view-models with three IAtom string values named for new
 * knives, knife sets and levels.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.collection
{
    public interface ICollectionViewModel
    {
        ICollectionKnivesViewModel knives { get; }
        ICollectionLevelsViewModel levels { get; }
        ICollectionSetsViewModel sets { get; }

        IAtom<string> newKnives { get; }
        IAtom<string> newKnifeSets { get; }
        IAtom<string> newLevels { get; }
    }
}
