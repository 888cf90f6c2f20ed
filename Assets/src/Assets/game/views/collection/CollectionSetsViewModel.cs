/*
 * Sets page model exposing its panel list as an atom of panel models.
 */
using DraneTro.Async;

namespace Assets.game.views.collection
{
    public class CollectionSetsViewModel: ICollectionSetsViewModel
    {
		public IAtom<ICollectionPanelViewModel[]> panels {get; set;}
    }
}
