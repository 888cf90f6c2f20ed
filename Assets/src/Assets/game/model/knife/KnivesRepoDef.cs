/*
 * Builds one KnifeDef for each child of the node's knives collection, in the order the collection
 * yields them.
 */
using System.Linq;
using OEPFramework;

namespace Assets.game.model.knife
{
    public class KnivesRepoDef
    {
        public readonly KnifeDef[] knives;

        public KnivesRepoDef(RawNode node)
        {
            knives = node.GetNode("knives").GetUnsortedCollection().Select(n => new KnifeDef(n)).ToArray();
        }
    }
}
