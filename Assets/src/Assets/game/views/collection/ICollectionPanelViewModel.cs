/*
 * Panel model: key, title and item models.
 */
namespace Assets.game.views.collection
{
    public interface ICollectionPanelViewModel : IHasKey
    {
        string title { get; }
        ICollectionItemViewModel[] items { get; }
    }
}
