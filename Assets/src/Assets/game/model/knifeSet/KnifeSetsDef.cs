/*
 * Builds one KnifeSetDef for each child of the node's sets collection, in the order yielded.
 */
using System.Linq;
using OEPFramework;

namespace Assets.game.model.knifeSet
{
    public class KnifeSetsDef
    {
        public readonly KnifeSetDef[] sets;

        public KnifeSetsDef(RawNode node)
        {
            sets = node.GetNode("sets").GetUnsortedCollection().Select(n => new KnifeSetDef(n)).ToArray();
        }
    }
}
