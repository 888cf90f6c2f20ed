/*
 * Reads a raw node's products child and turns each entry into a product definition, keeping them
 * in an array.
 */
using Assets.game.model.shared.award;
using System.Linq;
using OEPFramework;

namespace Assets.game.model.shared.store
{
    public class StoreDef
    {
        public readonly StoreProductDef[] products;

        public StoreDef(RawNode node)
        {
            products = node.GetNode("products").GetUnsortedCollection().Select(n => new StoreProductDef(n)).ToArray();
        }
    }
}
