/*
 * Data for a store grab offer: title, currency amount and icon, knife icon, level preview and
 * no-ads flag, plus the grab callback.
 */
using System;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.storeGrab
{
    public class StoreGrabModel : IStoreGrabModel
    {
        public IAtom<bool> isNoAds { get; set; }
        public IAtom<string> title { get; set; }
        public IAtom<string> currencyIcon { get; set; }
        public IAtom<string> currencyAmount { get; set; }
        public IAtom<Sprite> knifeIcon { get; set; }
        public IAtom<Sprite> levelPreview { get; set; }
        public Action onGrab { get; set; }

        /// <summary>
        /// The position argument is ignored; only onGrab runs.
        /// </summary>
        public void OnGrabClick(Vector2 position)
        {
            onGrab.TryInvoke();
        }
    }
}
