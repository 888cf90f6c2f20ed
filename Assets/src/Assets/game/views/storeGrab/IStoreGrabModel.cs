/*
 * Defines what a store-grab view reads from its model, each value wrapped in an IAtom, plus a
 * grab-click callback that receives a Vector2 position.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.storeGrab
{
    public interface IStoreGrabModel
    {
        IAtom<bool> isNoAds { get; }
        IAtom<string> title { get; }
        IAtom<string> currencyIcon { get; }
        IAtom<string> currencyAmount { get; }
        IAtom<Sprite> knifeIcon { get; }
        IAtom<Sprite> levelPreview { get; }
        void OnGrabClick( Vector2 position );
    }
}
