/*
 * A weighted group of roulette items; the parameterless constructor lets code fill the fields, the
 * node constructor reads them.
 */
using System.Linq;
using OEPFramework;

namespace Assets.game.model.roulette
{
    public class RouletteCategoryDef
    {
        public string type;
        public RouletteItemDef[] items;
        public float weight = 1f;

        public RouletteCategoryDef()
        {
        }

        public RouletteCategoryDef(RawNode node)
        {
            items = node.GetNode("items").GetUnsortedCollection().Select(n => new RouletteItemDef(n)).ToArray();
            // Weight defaults to 1 when the node omits it.
            weight = node.GetFloat("weight", 1f);
        }
    }
}
