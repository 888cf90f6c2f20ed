/*
 * Exposes a knife's state as an atom that reads knife.state and hooks or unhooks stateChanged
 * through the base class.
 */
using Assets.game.logic.playground;
using DraneTro.Async;
using JetBrains.Annotations;

namespace Assets.game.scenes.game
{
    internal class KnifeStateAtom : EventAtomBase<Knife.State>
    {
        public KnifeStateAtom([NotNull] Knife knife) :
            base( () => knife.state, callback => knife.stateChanged += callback, callback => knife.stateChanged -= callback )
        {
        }
    }
}
