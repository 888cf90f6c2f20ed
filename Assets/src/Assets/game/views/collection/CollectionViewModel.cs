/*
 * Plain settable holder for the knives, levels and sets page models and for three string atoms.
 */
using DraneTro.Async;

namespace Assets.game.views.collection
{
    public class CollectionViewModel : ICollectionViewModel
    {
        public ICollectionKnivesViewModel knives {get; set;}
        public ICollectionLevelsViewModel levels {get; set;}
        public ICollectionSetsViewModel sets {get; set;}
        public IAtom<string> newKnifeSets {get; set;}
        public IAtom<string> newKnives {get; set;}
        public IAtom<string> newLevels {get; set;}
    }
}
