/*
 * Fills a StoreGrabView model for one award. Gold and ticket awards show their amount; any other
 * award shows its award key. The icon is the award type's key, and the knife and level images are
 * left null.
 */
using System;
using Assets.game.model.shared.award;
using Assets.game.views.storeGrab;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.scenes.storeGrab
{
    /// <summary>
    /// Shows one award; grabbing calls onGrab, through which the router pops the scene.
    /// </summary>
    internal class StoreGrabScene : SingleViewScene<StoreGrabView, IStoreGrabModel>
    {
        public StoreGrabScene(string title, AwardDef award, Action onGrab, bool overlay)
        {
            // A Gold award of 50 shows "50"; other types show awardKey instead.
            var amount = award.type == AwardType.Gold || award.type == AwardType.Ticket ? award.amount.ToString() : award.awardKey;
            // onGrab is passed straight through, so grabbing runs the caller's action.
            CreateView(StoreGrabView.PREFAB, new StoreGrabModel
            {
                isNoAds = Atom.Value(false),
                title = Atom.Value(title),
                currencyIcon = Atom.Value(AwardUtils.GetAwardTypeKey(award.type)),
                currencyAmount = Atom.Value(amount),
                knifeIcon = Atom.Value<Sprite>(null),
                levelPreview = Atom.Value<Sprite>(null),
                onGrab = onGrab
            });
        }
    }
}
