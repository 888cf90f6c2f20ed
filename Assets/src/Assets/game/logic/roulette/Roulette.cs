using System.Linq;
using Assets.game.logic.knivesRepo;
using Assets.game.model.roulette;
using Assets.game.model.shared.award;
using DraneTro.Switchers;
using DraneTro.Unity;

namespace Assets.game.logic.roulette
{
    /// <summary>
    /// Draws through the switchers App registers by name, so their overrides steer every spin.
    /// </summary>
    public class Roulette
    {
        public readonly RouletteCategory[] categories;

        internal readonly ISwitcher<RouletteCategory> categorySwitcher = Locator.Resolve<ISwitcher<RouletteCategory>>(Defines.ServiceNames.Switcher.ROULETTE_CATEGORY);
        internal readonly ISwitcher<RouletteItem> itemSwitcher = Locator.Resolve<ISwitcher<RouletteItem>>(Defines.ServiceNames.Switcher.ROULETTE_ITEM);
        internal readonly ISwitcher<string> knifeSwitcher = Locator.Resolve<ISwitcher<string>>(Defines.ServiceNames.Switcher.ROULETTE_KNIVES);
        private readonly KnivesRepo m_knivesRepo = Locator.Resolve<KnivesRepo>();

        public Roulette(RouletteDef def)
        {
            categories = def.categories.Select(c => new RouletteCategory(this, c)).ToArray();
            foreach (var category in categories)
                categorySwitcher.Add(category, category.def.weight);
            foreach (var knife in m_knivesRepo.knives)
                knifeSwitcher.Add(knife.id);
        }

        /// <summary>
        /// A category, then one of its items, then for a knife item a knife of the item's rarity.
        /// </summary>
        public AwardDef Spin()
        {
            var category = categorySwitcher.Next();
            return itemSwitcher.Next(i => i.category == category).GetAward();
        }

        internal string NextKnife(string rarity)
        {
            return knifeSwitcher.Next(id => m_knivesRepo.GetKnife(id).rarity == rarity);
        }
    }
}
