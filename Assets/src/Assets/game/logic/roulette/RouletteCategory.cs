using System.Linq;
using Assets.game.model.roulette;

namespace Assets.game.logic.roulette
{
    public class RouletteCategory
    {
        public readonly Roulette roulette;
        public readonly RouletteCategoryDef def;
        public readonly RouletteItem[] items;

        /// <summary>
        /// The items join the roulette's item switcher, so a category built outside the config
        /// (an override) can be drawn from too.
        /// </summary>
        public RouletteCategory(Roulette roulette, RouletteCategoryDef def)
        {
            this.roulette = roulette;
            this.def = def;
            items = def.items.Select(i => new RouletteItem(this, i)).ToArray();
            foreach (var item in items)
                roulette.itemSwitcher.Add(item, item.def.weight);
        }
    }
}
