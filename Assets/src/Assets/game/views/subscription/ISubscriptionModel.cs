
/*
 * A keyed subscription offer that exposes a price string, an availability flag and a subscribe
 * action.
 */
namespace Assets.game.views.subscription
{
    public interface ISubscriptionModel : IHasKey
    {
        string price { get; }
        bool available { get; }
        void Subscribe();
    }
}
