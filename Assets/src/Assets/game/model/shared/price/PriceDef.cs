using OEPFramework;

namespace Assets.game.model.shared.price
{
    public class PriceDef
    {
        public readonly PriceType type;
        public readonly int amount;

        public PriceDef(PriceType type, int amount)
        {
            this.type = type;
            this.amount = amount;
        }

        public PriceDef(RawNode node)
        {
            // "real" is a store product, "ads" a number of rewarded views.
            type = node.GetString("type") == "ads" ? PriceType.Ads : PriceType.Real;
            amount = node.GetInt("amount");
        }
    }
}
