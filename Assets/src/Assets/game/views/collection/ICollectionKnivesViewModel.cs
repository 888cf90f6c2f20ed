/*
 * Knives page model, adding nothing to the page model.
 */
namespace Assets.game.views.collection
{
    public interface ICollectionKnivesViewModel : ICollectionPageViewModel
    {
    }
}
