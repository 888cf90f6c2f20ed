/*
 * Plain ISpeedModel with settable enabled and active flags and a click callback.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.game
{
    internal class SpeedModel : ISpeedModel
    {
        public IAtom<bool> enabled { get; set; }
        public IAtom<bool> active { get; set; }
        public Action onSpeedClick { get; set; }
    }
}
