/*
 * Settable IPreloaderViewModel that holds only the progress atom.
 */
using DraneTro.Async;

namespace Assets.game.views.preloader
{
    internal class PreloaderViewModel : IPreloaderViewModel
    {
        public IAtom<int> progress { get; set; }
    }
}
