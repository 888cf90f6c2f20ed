/*
 * Reads one quest entry: its id, the property and target number it tracks, its filter and
 * reset-tag strings, and an award. All keys except award are read unconditionally.
 */
using Assets.game.model.shared.award;
using OEPFramework;

namespace Assets.game.model.quests
{
    public class QuestDef
    {
        public readonly string id;
        public readonly string property;
        public readonly int target;
        public readonly string[] filters;
        public readonly string[] resetTags;
        public readonly AwardDef award;

        public QuestDef(RawNode node)
        {
            id = node.GetString("id");
            property = node.GetString("property");
            target = node.GetInt("target");
            filters = node.GetStringArray("filters");
            resetTags = node.GetStringArray("reset_tags");
            // A quest node without an award key yields a null award.
            award = node.CheckKey("award") ? new AwardDef(node.GetNode("award")) : null;
        }
    }
}
