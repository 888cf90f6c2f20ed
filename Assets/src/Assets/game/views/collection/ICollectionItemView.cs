/*
 * Item view typed on the collection item model.
 */
namespace Assets.game.views.collection
{
    public interface ICollectionItemView : IView<ICollectionItemViewModel>
    {
    }
}
