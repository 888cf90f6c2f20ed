using Assets.game.model.quests;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Quests;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.quests
{
    /// <summary>
    /// The quest chain: one quest at a time is current and tracked by the quest system; completing
    /// it makes the next one current.
    /// </summary>
    public class Quests
    {
        private readonly QuestsDef m_def;
        private readonly QuestSystem m_system = Locator.Resolve<QuestSystem>();
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();
        private readonly Atom<int> m_index;

        public Quests(QuestsDef def)
        {
            m_def = def;
            m_index = AtomStorage.IntValue(m_storage, "quests.index", 0);
            Track();
        }

        /// <summary>
        /// Null once the chain is done.
        /// </summary>
        public QuestDef currentDef
        {
            get { return m_index.value < m_def.quests.Length ? m_def.quests[m_index.value] : null; }
        }

        /// <summary>
        /// Reading the current quest tracks it, so the flips made after count toward it.
        /// </summary>
        public Quest currentQuest
        {
            get { return Track(); }
        }

        public void OnGameStart()
        {
            Track();
        }

        public void OnGameEnd()
        {
            m_storage.Save();
        }

        /// <summary>
        /// Ends the current quest whatever its progress and makes the next one current; the caller
        /// grants the returned award.
        /// </summary>
        public AwardDef Complete()
        {
            QuestDef def = currentDef;
            if (def == null)
                return null;
            m_system.Untrack(currentQuest);
            m_index.value++;
            Track();
            return def.award;
        }

        private Quest Track()
        {
            QuestDef def = currentDef;
            return def != null ? m_system.Track(def.id, def.property, def.target, def.filters, def.resetTags) : null;
        }
    }
}
