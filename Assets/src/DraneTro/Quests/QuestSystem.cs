using System.Collections.Generic;
using DraneTro.Storage;

namespace DraneTro.Quests
{
    /// <summary>
    /// Tracks the quests the game adds; their progress is kept in the storage by quest id.
    /// </summary>
    public class QuestSystem
    {
        private readonly IStorage m_storage;
        private readonly string m_prefix;
        private readonly List<Quest> m_quests = new List<Quest>();

        public QuestSystem(QuestSystemSettings settings, IStorage storage)
        {
            m_storage = storage;
            m_prefix = settings != null ? settings.storagePrefix : "quest.";
        }

        public Quest Track(string id, string property, int target, string[] filters = null, string[] resetTags = null)
        {
            var quest = m_quests.Find(q => q.id == id);
            if (quest == null)
            {
                quest = new Quest(id, property, target, filters, resetTags, AtomStorage.IntValue(m_storage, m_prefix + id, 0));
                m_quests.Add(quest);
            }
            return quest;
        }

        /// <summary>
        /// Stops tracking the quest and forgets its progress.
        /// </summary>
        public void Untrack(Quest quest)
        {
            if (m_quests.Remove(quest))
                m_storage.Remove(m_prefix + quest.id);
        }

        /// <summary>
        /// Null entries in filters are ignored.
        /// </summary>
        public void IncrementProperty(string property, int amount, string[] filters)
        {
            foreach (var quest in m_quests.ToArray())
                quest.Increment(property, amount, filters);
        }

        public void ResetQuests(string tag)
        {
            foreach (var quest in m_quests)
                quest.Reset(tag);
        }
    }
}
