/*
 * Looks up level definitions from the config, either the whole list or one level by id.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.game.model.level;

namespace Assets.game.logic.levelsRepo
{
    public class LevelsRepo
    {
        public IEnumerable<LevelDef> levels { get { return m_def.levels; } }

        private readonly LevelsRepoDef m_def;

        public LevelsRepo(LevelsRepoDef def)
        {
            m_def = def;
        }

        /// <summary>
        /// Throws for an unknown id.
        /// </summary>
        public LevelDef GetLevel(string levelId)
        {
            // The list is scanned on each call. If two levels share an id, the first one wins.
            return m_def.levels.First(l => l.id == levelId);
        }
    }
}
