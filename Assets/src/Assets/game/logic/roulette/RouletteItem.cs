/*
 * One weighted entry of a roulette category that turns its config into an award each time it is
 * drawn.
 */
using Assets.game.model.roulette;
using Assets.game.model.shared.award;

namespace Assets.game.logic.roulette
{
    public class RouletteItem
    {
        public readonly RouletteCategory category;
        public readonly RouletteItemDef def;

        public RouletteItem(RouletteCategory category, RouletteItemDef def)
        {
            this.category = category;
            this.def = def;
        }

        public AwardDef GetAward()
        {
            // A knife item draws a concrete knife of its rarity through the roulette on every call
            // and awards 1. Other types carry no key and the config amount cast to int.
            var type = AwardUtils.GetAwardType(def.type);
            if (type == AwardType.Knife)
                return new AwardDef(type, category.roulette.NextKnife(def.knifeRarity), 1);
            return new AwardDef(type, null, (int)def.amount);
        }
    }
}
