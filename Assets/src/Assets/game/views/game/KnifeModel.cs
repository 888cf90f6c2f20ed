/*
 * Plain IKnifeModel with settable atoms; it does no work of its own.
 */
using DraneTro.Async;

namespace Assets.game.views.game
{
    internal class KnifeModel : IKnifeModel
    {
        public IAtom<float> compression { get; set; }
        public IAtom<float> scale { get; set; }
        public IAtom<KnifeState> state { get; set; }
    }
}
