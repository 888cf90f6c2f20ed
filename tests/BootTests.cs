using Assets.game.logic.account;
using Assets.game.logic.dailyBonus;
using Assets.game.logic.tutorial;
using Assets.game.scenes.game;
using Assets.game.scenes.main;
using Assets.game.scenes.storeGrab;
using StandIn;
using Xunit;

public class BootTests
{
    [Fact]
    public void ANewPlayerLearnsInTheTutorialThenReturnsToTheMainMenu()
    {
        var data = TestHost.Boot();
        Assert.IsType<TutorialGameScene>(TestHost.scene);
        TestHost.RunUntil(() => TestHost.screen.Contains("Press and hold"), 1f);
        Assert.DoesNotContain("Tickets", TestHost.screen);

        // Four protected flips land, each moving the hints on.
        TestHost.Hold(0.5f);
        TestHost.Wait(3f);
        Assert.Contains("Score: \"1\"", TestHost.screen);
        Assert.Contains("+1 gold", TestHost.screen);
        for (var i = 0; i < 3; i++)
        {
            TestHost.Hold(0.5f);
            TestHost.Wait(3f);
        }
        Assert.Contains("Now try your best", TestHost.screen);
        TestHost.RunUntil(() => TestHost.Resolve<Tutorial>().Get(Defines.Tutorial.Game).completed, 2f);
        Assert.True(TestHost.Resolve<DailyBonus>().hasBonus.value);

        // The first miss after the tutorial leads to the main menu.
        TestHost.Hold(0.8f);
        TestHost.RunUntil(() => TestHost.scene is MainMenuScene, 5f);

        // The first daily bonus waits in the main menu; ads only start on the next launch.
        var account = TestHost.Resolve<IAccount>();
        var gold = account.gold.value;
        TestHost.Click("DailyBonus");
        Assert.IsType<StoreGrabScene>(TestHost.scene);
        TestHost.Click("Grab");
        Assert.IsType<MainMenuScene>(TestHost.scene);
        Assert.True(account.gold.value > gold);
        Assert.False(TestHost.Resolve<DailyBonus>().hasBonus.value);

        Host.Quit();
        TestHost.Boot(data);
        Assert.IsType<MainMenuScene>(TestHost.scene);
        Assert.Contains("Tickets", TestHost.screen);

        // The currencies bar's back button routes back from a pushed screen.
        TestHost.router.OpenSettings();
        TestHost.Click("Back");
        Assert.IsType<MainMenuScene>(TestHost.scene);
        Assert.DoesNotContain("Back", TestHost.screen);
    }
}
