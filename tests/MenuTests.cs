/*
 * Drives the whole game through TestHost: each test boots against a data directory, clicks named
 * buttons, runs frames until a scene or some screen text appears, and then asserts on account
 * state and the active scene. BootMenu boots once, completes both tutorials, quits, and boots
 * again on the same data path, so the second launch opens at the main menu. Buy starts a
 * BuyItemCommand and returns a getter for its result. Answer runs frames until that getter is
 * non-null, or fails after two seconds. Grab waits for the grab scene and presses its button.
 */
using System;
using System.IO;
using Assets.game.logic.account;
using Assets.game.logic.rateUs;
using Assets.game.logic.tutorial;
using Assets.game.model.shared.award;
using Assets.game.model.shared.price;
using Assets.game.scenes.alertBox;
using Assets.game.scenes.commands;
using Assets.game.scenes.knifeDetails;
using Assets.game.scenes.main;
using Assets.game.scenes.roulette;
using Assets.game.scenes.settings;
using Assets.game.scenes.storeGrab;
using Assets.game.scenes.vkPromo;
using DraneTro.Localization;
using StandIn;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The award most purchase tests grant; they check it afterwards by key with
    /// HasKnife("knife04").
    /// </summary>
    static readonly AwardDef Knife04 = new AwardDef(AwardType.Knife, "knife04", 1);

    /// <summary>
    /// Resolved again on each access because every Boot clears the Locator, so an instance kept
    /// from an earlier boot would be stale.
    /// </summary>
    static IAccount account => TestHost.Resolve<IAccount>();

    /// <summary>
    /// A returning player who finished both tutorials: the main menu, with ads initialized.
    /// </summary>
    static void BootMenu()
    {
        var data = TestHost.Boot();
        var tutorial = TestHost.Resolve<Tutorial>();
        tutorial.Get(Defines.Tutorial.Game).Complete();
        tutorial.Get(Defines.Tutorial.GameSpeed).Complete();
        // Booting again with the returned path makes the second launch read what the first one
        // saved; a fresh path would lose the completed tutorials.
        Host.Quit();
        TestHost.Boot(data);
        Assert.IsType<MainMenuScene>(TestHost.scene);
    }

    static Func<BuyItemCommandResult?> Buy(PriceDef price, params AwardDef[] awards)
    {
        // The lambda writes this captured local, and the returned getter reads it later, so it
        // works whether Then fires at once or on a later frame.
        BuyItemCommandResult? result = null;
        new BuyItemCommand("knife04", price, awards).Execute().Then(r => { result = r; });
        return () => result;
    }

    static BuyItemCommandResult? Answer(Func<BuyItemCommandResult?> result)
    {
        // At 1/60 s per frame, two seconds allow about 120 frames before RunUntil fails with the
        // screen dump.
        TestHost.RunUntil(() => result() != null, 2f);
        return result();
    }

    static void Grab()
    {
        TestHost.RunUntil(() => TestHost.scene is StoreGrabScene, 2f);
        TestHost.Click("Grab");
    }

    [Fact]
    public void BuyForRealUnpaidAlertsAndFails()
    {
        // A plain first launch, not BootMenu: the real-money price is never paid, so the command
        // shows an alert instead of granting.
        TestHost.Boot();
        var result = Buy(new PriceDef(PriceType.Real, 1), Knife04);
        TestHost.RunUntil(() => TestHost.scene is AlertBoxScene, 2f);
        TestHost.Click("Yes");
        Assert.Equal(BuyItemCommandResult.Failure, Answer(result));
        Assert.False(account.HasKnife("knife04"));
    }

    [Fact]
    public void BuyForAdsCountsViewsThenGrantsAndShowsEachAward()
    {
        BootMenu();
        var gold = account.gold.value;
        var price = new PriceDef(PriceType.Ads, 2);
        // The price asks for two ad views, so the first purchase only counts one, answers
        // Processed and grants nothing yet.
        Assert.Equal(BuyItemCommandResult.Processed, Answer(Buy(price, Knife04, AwardDef.NewGoldAward(10))));
        Assert.False(account.HasKnife("knife04"));

        // The second view meets the count: the knife and the 10 gold are granted before the grab
        // scene shows, and then one grab scene follows per award.
        var result = Buy(price, Knife04, AwardDef.NewGoldAward(10));
        TestHost.RunUntil(() => TestHost.scene is StoreGrabScene, 2f);
        Assert.True(account.HasKnife("knife04"));
        Assert.Equal(gold + 10, account.gold.value);
        Grab();
        Grab();
        Assert.Equal(BuyItemCommandResult.Success, Answer(result));
        Assert.IsType<MainMenuScene>(TestHost.scene);
    }

    [Fact]
    public void BuyForAdsWithNoAdReadyAlertsAndFails()
    {
        // On the first launch the ads are not initialized yet.
        TestHost.Boot();
        var result = Buy(new PriceDef(PriceType.Ads, 1), Knife04);
        TestHost.RunUntil(() => TestHost.scene is AlertBoxScene, 2f);
        // The text is compared with the localized key, so the check holds whatever language is
        // active.
        Assert.Contains("NO_ADS_AVAILABLE_OK".Localize(), TestHost.screen);
        TestHost.Click("Yes");
        Assert.Equal(BuyItemCommandResult.Failure, Answer(result));
        Assert.False(account.HasKnife("knife04"));
    }

    [Fact]
    public void VkPromoLogsInGrabsTheLoginAwardInvitesAndGrabsTheInviteAward()
    {
        BootMenu();
        var gold = account.gold.value;
        TestHost.Click("VKPromo");
        Assert.IsType<VKPromoScene>(TestHost.scene);
        Assert.DoesNotContain("Award [button]", TestHost.screen);

        TestHost.Click("Login");
        TestHost.RunUntil(() => TestHost.screen.Contains("Award [button]"), 2f);
        TestHost.Click("Award");
        Grab();
        // The login award adds 200 gold.
        Assert.Equal(gold + 200, account.gold.value);

        // Three friends play already, which meets the first invite target of three.
        TestHost.RunUntil(() => TestHost.screen.Contains("user101 [button]"), 2f);
        Assert.DoesNotContain("user102 [button]", TestHost.screen);
        // Console.Error is swapped for a StringWriter, and the finally block restores it even if
        // the click fails, so later tests still write to the real stream.
        var errors = new StringWriter();
        var stderr = Console.Error;
        Console.SetError(errors);
        try
        {
            TestHost.Click("user101");
            TestHost.Wait(0.5f);
        }
        finally
        {
            Console.SetError(stderr);
        }
        Assert.DoesNotContain("InviteFriendError", errors.ToString());

        TestHost.RunUntil(() => TestHost.screen.Contains("Award [button]"), 2f);
        TestHost.Click("Award");
        Grab();
        // 700 is the 200 from the login award plus 500 from the invite award, counted from the
        // gold read before either grab.
        Assert.Equal(gold + 700, account.gold.value);
        // With the first invite target claimed, no further award is offered.
        Assert.DoesNotContain("Award [button]", TestHost.screen);
    }

    [Fact]
    public void LeaderboardListsPlayersGloballyOrFriendsOnly()
    {
        BootMenu();
        TestHost.Click("Leaderboard");
        TestHost.Click("Login");
        TestHost.RunUntil(() => TestHost.screen.Contains("Maria Top"), 2f);
        Assert.DoesNotContain("Anna Kim", TestHost.screen);
        // A row has no action, so it is no button.
        Assert.False(Host.Click("user200"));

        TestHost.Click("FriendsOnly");
        // The wait needs both conditions, so it does not pass on a screen where the friends list
        // is loaded but the global rows are still shown.
        TestHost.RunUntil(() => TestHost.screen.Contains("Boris Pak") && !TestHost.screen.Contains("Maria Top"), 2f);
    }

    [Fact]
    public void RouletteSpinWithATicketGrantsTheSteeredKnife()
    {
        BootMenu();
        var tickets = account.tickets.value;
        TestHost.Click("Roulette");
        TestHost.Click("SpinTickets");
        Grab();
        Assert.IsType<RouletteScene>(TestHost.scene);
        // One spin costs exactly one ticket, and after the grab the roulette scene stays open.
        Assert.Equal(tickets - 1, account.tickets.value);
        Assert.True(account.HasKnife("knife04"));
    }

    [Fact]
    public void SettingsRateKeepsTheAnswer()
    {
        BootMenu();
        TestHost.Click("Settings");
        TestHost.Click("Rate");
        TestHost.Click("Star4");
        Assert.IsType<SettingsScene>(TestHost.scene);
        Assert.Equal(4, TestHost.Resolve<RateUs>().rating.value);
        // Opening the dialog again and closing it without choosing a star leaves the stored rating
        // at 4.
        TestHost.Click("Rate");
        TestHost.Click("Close");
        Assert.Equal(4, TestHost.Resolve<RateUs>().rating.value);
    }

    [Fact]
    public void MainMenuOpensEveryScreenAndComesBack()
    {
        BootMenu();
        foreach (var name in new[] { "Collection", "Roulette", "Store", "Starterpack", "VKPromo", "Leaderboard", "Settings" })
        {
            TestHost.Click(name);
            Assert.IsNotType<MainMenuScene>(TestHost.scene);
            // Back takes effect only on the next frame, hence the Frame call before the assertion.
            TestHost.scene.Back();
            Host.Frame();
            Assert.IsType<MainMenuScene>(TestHost.scene);
        }

        // A knife of the collection opens its details: not owned, it can be bought, not selected.
        TestHost.Click("Collection");
        TestHost.Click("knife04");
        Assert.IsType<KnifeDetailsScene>(TestHost.scene);
        Assert.Contains("Buy [button]", TestHost.screen);
        Assert.DoesNotContain("Select [button]", TestHost.screen);
        TestHost.Click("Close");

        // An owned level is selected.
        TestHost.Click("LevelsTab");
        // The level is granted straight through the account, so clicking it selects it rather than
        // offering a purchase.
        TestHost.Resolve<IAccount>().GrantAward(AwardDef.NewLevelAward("level02"));
        TestHost.Click("level02");
        Assert.Equal("level02", account.activeLevel.value);
    }
}
