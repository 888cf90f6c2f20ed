/*
 * Builds one StarterpackItemDef for each child of the node's items collection, in order.
 */
using System.Linq;
using OEPFramework;

namespace Assets.game.model.starterpack
{
    public class StarterpackDef
    {
        public readonly StarterpackItemDef[] items;

        public StarterpackDef(RawNode node)
        {
            items = node.GetNode("items").GetUnsortedCollection().Select(n => new StarterpackItemDef(n)).ToArray();
        }
    }
}
