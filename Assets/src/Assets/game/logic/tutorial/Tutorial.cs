/*
 * Hands out one TutorialItem per name, each backed by a stored flag under "tutorial." plus the
 * name that starts false.
 */
using System.Collections.Generic;
using DraneTro.Storage;
using DraneTro.Unity;

namespace Assets.game.logic.tutorial
{
    public class Tutorial
    {
        private readonly IStorage m_storage = Locator.Resolve<IStorage>();
        private readonly Dictionary<string, TutorialItem> m_items = new Dictionary<string, TutorialItem>();

        public TutorialItem Get(string name)
        {
            TutorialItem item;
            if (!m_items.TryGetValue(name, out item))
                m_items[name] = item = new TutorialItem(AtomStorage.BoolValue(m_storage, "tutorial." + name, false));
            return item;
        }
    }
}
