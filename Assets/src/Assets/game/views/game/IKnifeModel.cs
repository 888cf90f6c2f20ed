/*
 * Knife values read by KnifeView: compression, scale and state.
 */
using DraneTro.Async;

namespace Assets.game.views.game
{
    public interface IKnifeModel
    {
        IAtom<float> compression { get; }
        IAtom<float> scale { get; }
        IAtom<KnifeState> state { get; }
    }
}
