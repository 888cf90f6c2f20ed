/*
 * Shows one knife as a list screen whose title, price text and buttons are atoms over the
 * account's state. The knife comes from the repository by the id in the props. Select shows only
 * for an owned knife that isn't active. Buy shows only for an unowned knife with a price, and runs
 * a purchase command awarding that one knife. Close calls Back.
 */
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.knivesRepo;
using Assets.game.model.shared;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.model.shared.store;
using Assets.game.scenes.commands;
using Assets.game.views.knifeDetails;
using Assets.game.views.list;
using DraneTro;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.knifeDetails
{
    /// <summary>
    /// One knife: select it when owned, or buy it at its price.
    /// </summary>
    internal class KnifeDetailsScene : SingleViewScene<ListView, ListModel>
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();

        public KnifeDetailsScene(KnifeDetailsProps props)
        {
            var knife = Locator.Resolve<KnivesRepo>().GetKnife(props.knifeId);
            // Ownership is one derived atom, so the price text and both button conditions share
            // the same check and follow changes to the account.
            var owned = Atom.Func(() => m_account.HasKnife(knife.id));
            CreateView(ListView.PREFAB, new ListModel
            {
                title = Atom.Value(knife.id.Localize()),
                text = Atom.Func(() => owned.value ? "" : PriceText(knife.price)),
                items = new[]
                {
                    new ListItemModel("Select", "KNIFE_SELECT", () => m_account.SelectKnife(knife.id),
                        Atom.Func(() => owned.value && m_account.activeKnife.value != knife.id)),
                    new ListItemModel("Buy", "BUY", () => new BuyItemCommand(knife.id, knife.price, new AwardDef(AwardType.Knife, knife.id, 1)).Execute(),
                        Atom.Func(() => !owned.value && knife.price != null)),
                    new ListItemModel("Close", "CLOSE", () => Back())
                }
            });
        }

        private static string PriceText(PriceDef price)
        {
            // The localization key comes from the price type's name in upper case, so a type named
            // Coins gives PRICE_COINS, with the amount passed in.
            return price == null ? "" : ("PRICE_" + price.type.ToString().ToUpperInvariant()).Localize("amount", price.amount);
        }
    }
}
