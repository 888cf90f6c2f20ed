/*
 * Lists one button per product from StoreRepo. Each button is keyed and localized by the product
 * id and buys the product with a Real PriceDef of 1 and the product's awards.
 */
using System.Linq;
using Assets.game.logic.storeRepo;
using Assets.game.model.shared.price;
using Assets.game.scenes.commands;
using Assets.game.views.list;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.store
{
    /// <summary>
    /// One button per store product, named by its id, buying it with its awards.
    /// </summary>
    internal class StoreScene : SingleViewScene<ListView, ListModel>
    {
        private readonly StoreRepo m_storeRepo = Locator.Resolve<StoreRepo>();

        public StoreScene()
        {
            // The products are read once here. Buttons follow the repo's order and are not rebuilt
            // if the products change later.
            CreateView(ListView.PREFAB, new ListModel
            {
                title = Atom.Value("STORE_TITLE".Localize()),
                items = m_storeRepo.products.Select(p => new ListItemModel(p.id, Atom.Value(p.id.Localize()),
                    () => new BuyItemCommand(p.id, new PriceDef(PriceType.Real, 1), p.awards).Execute())).ToArray()
            });
        }

        /// <summary>
        /// Shown so the player can leave the store.
        /// </summary>
        protected override bool? backButtonVisible
        {
            get { return true; }
        }
    }
}
