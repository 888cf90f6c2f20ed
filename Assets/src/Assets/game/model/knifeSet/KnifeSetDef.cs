/*
 * A named knife set: its id plus the knife ids it groups.
 */
using OEPFramework;

namespace Assets.game.model.knifeSet
{
    public class KnifeSetDef
    {
        public readonly string id;
        public readonly string[] knives;

        public KnifeSetDef(RawNode node)
        {
            id = node.GetString("id");
            knives = node.GetStringArray("knives");
        }
    }
}
