using System.Linq;
using OEPFramework;

namespace Assets.game.model.quests
{
    public class QuestsDef
    {
        /// <summary>
        /// The chain in order: each quest becomes current once the one before it is completed.
        /// </summary>
        public readonly QuestDef[] quests;

        public QuestsDef(RawNode node)
        {
            quests = node.GetNode("quests").GetUnsortedCollection().Select(n => new QuestDef(n)).ToArray();
        }
    }
}
