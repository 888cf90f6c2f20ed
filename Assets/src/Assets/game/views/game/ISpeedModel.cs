/*
 * One speed button: its enabled and active flags and its click callback.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.game
{
    public interface ISpeedModel
    {
        IAtom<bool> enabled { get; }
        IAtom<bool> active { get; }
        Action onSpeedClick { get; }
    }
}
