/*
 * Reuses the quest completed screen under the QUEST_NEXT title key.
 */
using Assets.game.scenes.questCompleted;

namespace Assets.game.scenes.questNext
{
    internal class QuestNextScene : QuestCompletedScene
    {
        public QuestNextScene() : base("QUEST_NEXT")
        {
        }
    }
}
