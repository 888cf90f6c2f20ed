/*
 * Shows the first starterpack item's awards as one comma-separated line. Its Buy button runs
 * BuyItemCommand with the item id, a PriceDef of PriceType.Real and amount 1, and the item's
 * awards. Close goes Back.
 */
using System.Linq;
using Assets.game.logic.starterpack;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.scenes.commands;
using Assets.game.views.list;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.starterpack
{
    /// <summary>
    /// The starterpack's awards and a button buying them as one store product.
    /// </summary>
    internal class StarterpackScene : SingleViewScene<ListView, ListModel>
    {
        private readonly Starterpack m_starterpack = Locator.Resolve<Starterpack>();

        public StarterpackScene()
        {
            // Needs at least one item, because LINQ First throws on an empty sequence.
            var item = m_starterpack.items.First();
            // Each award becomes its amount and key, the award key or else the award type's key.
            // Awards of 100 K and 5 T give "100 K, 5 T".
            var awards = string.Join(", ", item.awards.Select(a => a.amount + " " + (a.awardKey ?? AwardUtils.GetAwardTypeKey(a.type))));
            // The text is a fixed value, computed once when the scene is built.
            CreateView(ListView.PREFAB, new ListModel
            {
                title = Atom.Value("STARTERPACK_TITLE".Localize()),
                text = Atom.Value(awards),
                items = new[]
                {
                    new ListItemModel("Buy", "BUY", () => new BuyItemCommand(item.id, new PriceDef(PriceType.Real, 1), item.awards).Execute()),
                    new ListItemModel("Close", "CLOSE", () => Back())
                }
            });
        }
    }
}
