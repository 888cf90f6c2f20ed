/*
 * Exposes read-only shadow and ground visibility atoms to the background view.
 */
using DraneTro.Async;

namespace Assets.game.views.background
{
    public interface IBackgroundModel
    {
        IAtom<bool> isShadowVisible { get; }
        IAtom<bool> isGroundVisible { get; }
    }
}
