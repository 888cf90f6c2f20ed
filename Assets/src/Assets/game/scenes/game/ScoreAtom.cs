/*
 * Exposes the game score as an atom that reads game.score and hooks or unhooks scoreChanged
 * through the base class.
 */
using Assets.game.logic.playground;
using DraneTro.Async;
using JetBrains.Annotations;

namespace Assets.game.scenes.game
{
    internal class ScoreAtom : EventAtomBase<int>
    {
        public ScoreAtom([NotNull] Game game) :
            base( () => game.score, callback => game.scoreChanged += callback, callback => game.scoreChanged -= callback )
        {
        }
    }
}
