/*
 * One weighted roulette entry with public, writable fields, fillable by code or from a config
 * node.
 */
using OEPFramework;

namespace Assets.game.model.roulette
{
    public class RouletteItemDef
    {
        public string type;
        public string amountType;
        public float amount;
        public string knifeRarity;
        public float weight = 1f;

        public RouletteItemDef()
        {
        }

        public RouletteItemDef(RawNode node)
        {
            type = node.GetString("type");
            // A missing amount or weight reads as 1; a missing knife rarity stays null.
            amount = node.GetFloat("amount", 1f);
            knifeRarity = node.GetString("knife_rarity", null);
            weight = node.GetFloat("weight", 1f);
        }
    }
}
