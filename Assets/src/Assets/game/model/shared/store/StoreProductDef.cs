/*
 * A store product entry: its id, a type string, and the list of awards buying it grants.
 */
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.shared.store
{
    public class StoreProductDef
    {
        public readonly string id;
        public readonly string type;
        public readonly AwardDef[] awards;

        public StoreProductDef(RawNode node)
        {
            id = node.GetString("id");
            type = node.GetString("type");
            awards = AwardDef.ParseArray(node.GetNode("awards"));
        }
    }
}
