/*
 * Read-only access to the starter pack items listed in the config, either the whole list or one
 * item looked up by product id.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.game.model.starterpack;

namespace Assets.game.logic.starterpack
{
    public class Starterpack
    {
        public IEnumerable<StarterpackItemDef> items { get { return m_def.items; } }

        private readonly StarterpackDef m_def;

        public Starterpack(StarterpackDef def)
        {
            m_def = def;
        }

        /// <summary>
        /// Throws for an unknown product id.
        /// </summary>
        public StarterpackItemDef GetItem(string productId)
        {
            // The list is scanned on each call. If two items share an id, the first one wins.
            return m_def.items.First(i => i.id == productId);
        }
    }
}
