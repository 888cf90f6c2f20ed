/*
 * Plain panel data: key, title and item models.
 */
namespace Assets.game.views.collection
{
    public class CollectionPanelViewModel : ICollectionPanelViewModel
    {
        public string key { get; set; }
        public string title { get; set; }
        public ICollectionItemViewModel[] items { get; set; }
    }
}
