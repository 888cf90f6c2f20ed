/*
 * Plain holder of the two visibility atoms the background view renders.
 */
using DraneTro.Async;

namespace Assets.game.views.background
{
    internal class BackgroundModel : IBackgroundModel
    {
        public IAtom<bool> isShadowVisible { get; set; }
        public IAtom<bool> isGroundVisible { get; set; }
    }
}
