/*
 * Builds one RouletteCategoryDef for each child of the node's categories collection, in order.
 */
using System.Linq;
using OEPFramework;

namespace Assets.game.model.roulette
{
    public class RouletteDef
    {
        public readonly RouletteCategoryDef[] categories;

        public RouletteDef(RawNode node)
        {
            categories = node.GetNode("categories").GetUnsortedCollection().Select(n => new RouletteCategoryDef(n)).ToArray();
        }
    }
}
