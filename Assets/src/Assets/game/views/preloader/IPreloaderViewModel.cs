/*
 * Loading progress as an integer that PreloaderView shows as a percent.
 */
using DraneTro.Async;

namespace Assets.game.views.preloader
{
    public interface IPreloaderViewModel
    {
        IAtom<int> progress { get; }
    }
}
