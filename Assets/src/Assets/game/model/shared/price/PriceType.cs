/*
 * How a price is paid; PriceDef maps "ads" to Ads and every other string to Real.
 */
namespace Assets.game.model.shared.price
{
    public enum PriceType
    {
        Real,
        Ads
    }
}
