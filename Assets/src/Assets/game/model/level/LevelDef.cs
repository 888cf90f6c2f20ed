/*
 * One level's config entry: its id and the prefab it uses.
 */
using OEPFramework;

namespace Assets.game.model.level
{
    public class LevelDef
    {
        public readonly string id;
        public readonly string prefab;

        public LevelDef(RawNode node)
        {
            id = node.GetString("id");
            prefab = node.GetString("prefab");
        }
    }
}
