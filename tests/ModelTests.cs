/*
 * Checks two model rules. AwardUtils maps every award type to a key and back. A roulette only
 * draws knives of the rarity its item names. NewRoulette registers a three-knife repository and
 * the three roulette switchers in the Locator under their service names, and only then builds the
 * Roulette that reads them.
 */
using System;
using System.Linq;
using Assets.game.logic.knivesRepo;
using Assets.game.logic.roulette;
using Assets.game.model.knife;
using Assets.game.model.roulette;
using Assets.game.model.shared.award;
using DraneTro.Switchers;
using DraneTro.Switchers.Probability;
using DraneTro.Switchers.Random;
using DraneTro.Unity;
using OEPFramework;
using Xunit;
using Names = Defines.ServiceNames.Switcher;

public class ModelTests
{
    [Fact]
    public void AwardKeysGoBothWays()
    {
        foreach (AwardType type in Enum.GetValues(typeof(AwardType)))
            Assert.Equal(type, AwardUtils.GetAwardType(AwardUtils.GetAwardTypeKey(type)));
        // "Gold" is not an award key, so the lookup throws instead of returning a default.
        Assert.Throws<ArgumentOutOfRangeException>(() => AwardUtils.GetAwardType("Gold"));
    }

    static Roulette NewRoulette(string categories)
    {
        Locator.Register(new KnivesRepo(new KnivesRepoDef(RawNode.Parse(
            "{\"knives\": [{\"id\": \"k1\", \"rarity\": \"common\"}, {\"id\": \"k2\", \"rarity\": \"rare\"}, {\"id\": \"k3\", \"rarity\": \"common\"}]}"))));
        Locator.Register<ISwitcher<RouletteCategory>>(SwitcherOverride.From<RouletteCategory>(new ProbabilitySwitcher<RouletteCategory>()), Names.ROULETTE_CATEGORY);
        Locator.Register<ISwitcher<RouletteItem>>(SwitcherOverride.From<RouletteItem>(new ProbabilitySwitcher<RouletteItem>()), Names.ROULETTE_ITEM);
        Locator.Register<ISwitcher<string>>(SwitcherOverride.From<string>(new RandomSwitcher<string>()), Names.ROULETTE_KNIVES);
        return new Roulette(new RouletteDef(RawNode.Parse("{\"categories\": " + categories + "}")));
    }

    [Fact]
    public void RouletteDrawsKnivesOfTheItemsRarity()
    {
        var roulette = NewRoulette("[{\"type\": \"knife\", \"items\": [{\"type\": \"knife\", \"knife_rarity\": \"common\"}]}]");
        // The key is type plus id, for example Knife and k1 give "Knifek1"; across 50 spins only
        // the two common knives should appear, never the rare k2.
        var keys = Enumerable.Range(0, 50).Select(_ => roulette.Spin()).Select(a => a.type + a.awardKey).Distinct().OrderBy(k => k);
        Assert.Equal(new[] { "Knifek1", "Knifek3" }, keys);
    }
}
