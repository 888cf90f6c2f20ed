using Assets.game.model.shared.price;
using OEPFramework;

namespace Assets.game.model.level
{
    public class LevelDef
    {
        public readonly string id;
        public readonly string prefab;
        public readonly PriceDef price;

        public LevelDef(RawNode node)
        {
            id = node.GetString("id");
            prefab = node.GetString("prefab");
            price = node.CheckKey("price") ? new PriceDef(node.GetNode("price")) : null;
        }
    }
}
