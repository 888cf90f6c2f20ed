/*
 * Builds one LevelDef for each child of the node's levels collection, in the order yielded.
 */
using System.Linq;
using OEPFramework;

namespace Assets.game.model.level
{
    public class LevelsRepoDef
    {
        public readonly LevelDef[] levels;

        public LevelsRepoDef(RawNode node)
        {
            levels = node.GetNode("levels").GetUnsortedCollection().Select(n => new LevelDef(n)).ToArray();
        }
    }
}
