/*
 * One starter pack entry: an id and the awards it grants, parsed from its awards node.
 */
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.starterpack
{
    public class StarterpackItemDef
    {
        public readonly string id;
        public readonly AwardDef[] awards;

        public StarterpackItemDef(RawNode node)
        {
            id = node.GetString("id");
            awards = AwardDef.ParseArray(node.GetNode("awards"));
        }
    }
}
