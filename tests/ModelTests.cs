using System;
using System.IO;
using System.Linq;
using Assets.game.logic.knivesRepo;
using Assets.game.logic.roulette;
using Assets.game.model.knife;
using Assets.game.model.roulette;
using Assets.game.model.shared.award;
using Assets.game.model.shared.store;
using Assets.game.model.starterpack;
using DraneTro.Switchers;
using DraneTro.Switchers.Probability;
using DraneTro.Switchers.Random;
using DraneTro.Switchers.Single;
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
        Assert.Throws<ArgumentOutOfRangeException>(() => AwardUtils.GetAwardType("Gold"));
    }

    static SwitcherOverride<RouletteCategory> s_categories;
    static SwitcherOverride<string> s_knives;

    static Roulette NewRoulette(string categories)
    {
        Locator.Register(new KnivesRepo(new KnivesRepoDef(RawNode.Parse(
            "{\"knives\": [{\"id\": \"k1\", \"rarity\": \"common\"}, {\"id\": \"k2\", \"rarity\": \"rare\"}, {\"id\": \"k3\", \"rarity\": \"common\"}]}"))));
        Locator.Register<ISwitcher<RouletteCategory>>(s_categories = SwitcherOverride.From<RouletteCategory>(new ProbabilitySwitcher<RouletteCategory>()), Names.ROULETTE_CATEGORY);
        Locator.Register<ISwitcher<RouletteItem>>(SwitcherOverride.From<RouletteItem>(new ProbabilitySwitcher<RouletteItem>()), Names.ROULETTE_ITEM);
        Locator.Register<ISwitcher<string>>(s_knives = SwitcherOverride.From<string>(new RandomSwitcher<string>()), Names.ROULETTE_KNIVES);
        return new Roulette(new RouletteDef(RawNode.Parse("{\"categories\": " + categories + "}")));
    }

    [Fact]
    public void RouletteDrawsKnivesOfTheItemsRarityAndAnOverrideHoldsWhileItsConditionDoes()
    {
        var roulette = NewRoulette("[{\"type\": \"knife\", \"items\": [{\"type\": \"knife\", \"knife_rarity\": \"common\"}]}]");
        var keys = Enumerable.Range(0, 50).Select(_ => roulette.Spin()).Select(a => a.type + a.awardKey).Distinct().OrderBy(k => k);
        Assert.Equal(new[] { "Knifek1", "Knifek3" }, keys);

        // The knife category has no weight: only the override reaches it.
        roulette = NewRoulette("[{\"type\": \"gold\", \"items\": [{\"type\": \"gold\", \"amount\": 50}]}," +
            "{\"type\": \"knife\", \"weight\": 0, \"items\": [{\"type\": \"knife\", \"knife_rarity\": \"common\"}]}]");
        var owned = false;
        Func<bool> condition = () => !owned;
        s_knives.Override(new SingleSwitcher<string>("k2"), condition);
        var category = new RouletteCategory(roulette, new RouletteCategoryDef
        {
            type = "knife",
            items = new[] { new RouletteItemDef { type = "knife", amountType = "single", amount = 1f, knifeRarity = "rare" } }
        });
        s_categories.Override(new SingleSwitcher<RouletteCategory>(category), condition);

        Assert.Equal(new AwardDef(AwardType.Knife, "k2", 1), roulette.Spin());
        owned = true;
        Assert.Equal(AwardDef.NewGoldAward(50), roulette.Spin());
    }

    static RawNode Config(string name)
    {
        return RawNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Configs/" + name + ".json")));
    }

    [Fact]
    public void BundledConfigsAgree()
    {
        var knives = new KnivesRepo(new KnivesRepoDef(Config(Defines.Config.Knives)));
        Assert.Equal("rare", knives.GetKnife("knife04").rarity);
        Assert.Equal("common", knives.GetKnife("knife13").rarity);
        Assert.All(knives.knives, k => Assert.NotEmpty(k.modes));
        // Restoring a starterpack restores each award key as a store product.
        var products = new StoreDef(Config(Defines.Config.Store)).products;
        var packs = new StarterpackDef(Config(Defines.Config.Starterpack)).items;
        Assert.All(packs.SelectMany(p => p.awards), a => Assert.Contains(products, p => p.id == a.awardKey));
        Assert.All(products.Where(p => p.type == "knife"), p => knives.GetKnife(p.id));
    }
}
