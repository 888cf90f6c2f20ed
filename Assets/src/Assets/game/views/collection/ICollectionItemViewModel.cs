/*
 * Item model with a key, label atom and click handler.
 */
using DraneTro.Async;

namespace Assets.game.views.collection
{
    public interface ICollectionItemViewModel : IHasKey
    {
        IAtom<string> label { get; }
        void OnClick();
    }
}
