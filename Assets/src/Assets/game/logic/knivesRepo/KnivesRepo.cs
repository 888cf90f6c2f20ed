/*
 * Looks up knife definitions from the config, either the whole list or one knife by id.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.game.model.knife;

namespace Assets.game.logic.knivesRepo
{
    public class KnivesRepo
    {
        public IEnumerable<KnifeDef> knives { get { return m_def.knives; } }

        private readonly KnivesRepoDef m_def;

        public KnivesRepo(KnivesRepoDef def)
        {
            m_def = def;
        }

        /// <summary>
        /// Throws for an unknown id.
        /// </summary>
        public KnifeDef GetKnife(string knifeId)
        {
            // The list is scanned on each call. If two knives share an id, the first one wins.
            return m_def.knives.First(k => k.id == knifeId);
        }
    }
}
