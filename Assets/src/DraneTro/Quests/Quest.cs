using System;
using System.Linq;
using DraneTro.Async;

namespace DraneTro.Quests
{
    /// <summary>
    /// Counts a property toward a target. Only increments carrying every one of the quest's filters
    /// count; any of the reset tags sets the count back to zero until the quest is unlocked.
    /// </summary>
    public class Quest
    {
        public readonly string id;
        public readonly string property;
        public readonly int target;
        public readonly string[] filters;
        public readonly string[] resetTags;

        private readonly Atom<int> m_progress;

        public event Action<Quest> questUnlocked;

        public IAtom<int> progress => m_progress;

        public bool unlocked => m_progress.value >= target;

        internal Quest(string id, string property, int target, string[] filters, string[] resetTags, Atom<int> progress)
        {
            this.id = id;
            this.property = property;
            this.target = target;
            this.filters = filters ?? new string[0];
            this.resetTags = resetTags ?? new string[0];
            m_progress = progress;
        }

        internal void Increment(string property, int amount, string[] filters)
        {
            if (unlocked || property != this.property || !this.filters.All(f => filters != null && filters.Contains(f)))
                return;
            m_progress.value = Math.Min(target, m_progress.value + amount);
            if (unlocked && questUnlocked != null)
                questUnlocked(this);
        }

        internal void Reset(string tag)
        {
            if (!unlocked && resetTags.Contains(tag))
                m_progress.value = 0;
        }
    }
}
