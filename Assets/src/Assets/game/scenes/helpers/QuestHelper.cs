using Assets.game.logic.quests;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.helpers
{
    /// <summary>
    /// Texts and progress of the current quest. Read inside atoms, they follow the quest chain and
    /// the quest's progress.
    /// </summary>
    internal class QuestHelper
    {
        private readonly Quests m_quests = Locator.Resolve<Quests>();

        public string GetQuestLocalizedTitle()
        {
            return Localization.Localize(m_quests.currentDef != null ? "QUEST_TITLE" : "QUEST_NONE");
        }

        public string GetQuestLocalizedDescription()
        {
            var def = m_quests.currentDef;
            return def != null ? Localization.Localize("QUEST_" + def.id.ToUpperInvariant(), "target", def.target) : "";
        }

        public string GetQuestLocalizedProgress()
        {
            var quest = m_quests.currentQuest;
            return quest != null ? Localization.Localize("QUEST_PROGRESS", "num", quest.progress.value, "total", quest.target) : "";
        }

        public float GetQuestProgress01()
        {
            var quest = m_quests.currentQuest;
            return quest != null && quest.target > 0 ? (float)quest.progress.value / quest.target : 0f;
        }

        /// <summary>
        /// A quest not done yet can be skipped at its price.
        /// </summary>
        public bool CanClose()
        {
            var quest = m_quests.currentQuest;
            return quest != null && !quest.unlocked;
        }
    }
}
