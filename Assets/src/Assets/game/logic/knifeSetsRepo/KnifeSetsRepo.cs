/*
 * Read-only access to the knife sets listed in the config, returned as the config holds them.
 */
using System.Collections.Generic;
using Assets.game.model.knifeSet;

namespace Assets.game.logic.knifeSetsRepo
{
    public class KnifeSetsRepo
    {
        public IEnumerable<KnifeSetDef> sets { get { return m_def.sets; } }

        private readonly KnifeSetsDef m_def;

        public KnifeSetsRepo(KnifeSetsDef def)
        {
            m_def = def;
        }
    }
}
