/*
 * Runs the whole game through TestHost and StandIn.Host: boots it, drives it with holds, waits,
 * clicks, key presses and frames, and checks the rendered screen text and the services it
 * resolves. BootReturning completes tutorials on a first boot and then boots again from the saved
 * data. Tests then set up state through live services such as the account, tutorial, quests and
 * store, and run commands or screens against them. A 0.5 s hold followed by a wait is the landing
 * throw used throughout, and a 0.8 s hold is the miss.
 */
using System;
using Assets.game.logic.account;
using Assets.game.logic.quests;
using Assets.game.logic.roulette;
using Assets.game.logic.server;
using Assets.game.logic.tutorial;
using Assets.game.logic.dailyBonus;
using Assets.game.scenes;
using Assets.game.scenes.alertBox;
using Assets.game.scenes.commands;
using Assets.game.scenes.game;
using Assets.game.scenes.storeGrab;
using Assets.SimpleAndroidNotifications;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Purchasing;
using DraneTro.Purchasing.Unity;
using DraneTro.Social;
using StandIn;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Resolved on every use, so it always gives the account of the latest boot.
    /// </summary>
    static IAccount account => TestHost.Resolve<IAccount>();

    /// <summary>
    /// A player past the game tutorial, booted again so that sign-in and ads start.
    /// </summary>
    static void BootReturning(bool speedTutorialDone = true)
    {
        // Boot returns the saved data, which the second Boot takes back after Host.Quit ends the
        // first session.
        var data = TestHost.Boot();
        var tutorial = TestHost.Resolve<Tutorial>();
        tutorial.Get(Defines.Tutorial.Game).Complete();
        if (speedTutorialDone)
            tutorial.Get(Defines.Tutorial.GameSpeed).Complete();
        Host.Quit();
        TestHost.Boot(data);
    }

    [Fact]
    public void ARoundScoresPaysFailsShowsResultsAndPlaysAgain()
    {
        BootReturning();
        TestHost.router.OpenPlayground();
        Host.Frame();
        Assert.IsType<GameScene>(TestHost.scene);
        var gold = account.gold.value;

        // A landed flip shows a score of 1 and pays exactly one gold.
        TestHost.Hold(0.5f);
        TestHost.Wait(3f);
        Assert.Contains("Score: \"1\"", TestHost.screen);
        Assert.Equal(gold + 1, account.gold.value);
        // The Menu button belongs to the results screen and is absent during a round.
        Assert.DoesNotContain("Menu [button]", TestHost.screen);
        // Back does nothing during a round.
        Host.Key(UnityEngine.KeyCode.Escape);
        Host.Frame();
        Host.Frame();
        Assert.IsType<GameScene>(TestHost.scene);

        TestHost.Hold(0.8f);
        // The miss ends the round, and the results screen with Menu and Best follows within 5 s.
        TestHost.RunUntil(() => TestHost.screen.Contains("Menu [button]"), 5f);
        Assert.Contains("Best", TestHost.screen);

        TestHost.Click("Play");
        // Play starts a new round at score 0; its first flip brings the total to two gold over the
        // start.
        Assert.Contains("Score: \"0\"", TestHost.screen);
        TestHost.Wait(0.5f);
        TestHost.Hold(0.5f);
        TestHost.Wait(3f);
        Assert.Contains("Score: \"1\"", TestHost.screen);
        Assert.Equal(gold + 2, account.gold.value);
    }

    [Fact]
    public void ALockedSpeedAnswersTheToastAndAHoldUnderAnotherScreenThrowsNothing()
    {
        BootReturning();
        account.GrantKnife("knife13");
        account.SelectKnife("knife13");
        TestHost.router.OpenPlayground();
        Host.Frame();
        var gold = account.gold.value;

        // knife13 cannot use Fast: the click only shows the toast, and Medium stays selected,
        // marked with "*".
        TestHost.Click("Fast");
        Assert.Contains("TOAST_SPEED_UNAVAILABLE".Localize(), TestHost.screen);
        Assert.Contains("Medium *", TestHost.screen);

        TestHost.Click("Settings");
        // With Settings open over the game, a hold must neither throw nor score; after Back the
        // score and gold are unchanged.
        TestHost.Hold(0.5f);
        TestHost.Wait(2f);
        Host.Key(UnityEngine.KeyCode.Escape);
        Host.Frame();
        Assert.IsType<GameScene>(TestHost.scene);
        Assert.Contains("Score: \"0\"", TestHost.screen);
        Assert.Equal(gold, account.gold.value);

        // Once back in the game, a hold scores again.
        TestHost.Hold(0.5f);
        TestHost.Wait(2f);
        Assert.Contains("Score: \"1\"", TestHost.screen);
    }

    [Fact]
    public void TheSpeedTutorialTeachesEachOtherSpeedOfTheKnife()
    {
        BootReturning(speedTutorialDone: false);
        // A knife of one speed has nothing to teach, and its round is left without an error.
        TestHost.router.OpenPlayground();
        Host.Frame();
        Assert.IsType<TutorialSpeedGameScene>(TestHost.scene);
        account.GrantKnife("knife04");
        account.SelectKnife("knife04");
        TestHost.router.OpenPlayground();
        Host.Frame();
        Assert.IsType<TutorialSpeedGameScene>(TestHost.scene);

        foreach (var mode in new[] { "Slow", "Fast", "VeryFast" })
        {
            TestHost.RunUntil(() => TestHost.screen.Contains("Tap the " + mode + " speed"), 5f);
            // Input waits for the hinted speed.
            TestHost.Hold(0.5f);
            Assert.Contains("Score: \"0\"", TestHost.screen);
            // Tapping the hinted speed clears the hint and selects that mode; a hold and a wait
            // then move on to the next speed.
            TestHost.Click(mode);
            Assert.DoesNotContain("Tap the", TestHost.screen);
            Assert.Contains(mode + " *", TestHost.screen);
            TestHost.Hold(0.65f);
            TestHost.Wait(1f);
        }
        TestHost.RunUntil(() => TestHost.screen.Contains("Menu [button]"), 5f);
        // After all three speeds the round ends on the results screen and the tutorial is marked
        // completed.
        Assert.True(TestHost.Resolve<Tutorial>().Get(Defines.Tutorial.GameSpeed).completed);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheDailyAwardIsGrabbedAndDoubledOnlyForAnAd(bool watchAd)
    {
        BootReturning();
        // GrantFirst makes a bonus ready at once.
        TestHost.Resolve<DailyBonus>().GrantFirst();
        var gold = account.gold.value;
        var done = false;
        new GrabDailyAwardCommand().Execute().Then(() => done = true);
        // The command credits gold before any screen is answered, so reward is measured here.
        var reward = account.gold.value - gold;
        Assert.True(reward > 0);
        Assert.IsType<StoreGrabScene>(TestHost.scene);
        TestHost.Click("Grab");
        Assert.IsType<AlertBoxScene>(TestHost.scene);
        // Answering Yes shows the ad and offers a second Grab; No ends with the single reward.
        TestHost.Click(watchAd ? "Yes" : "No");
        if (watchAd)
        {
            TestHost.RunUntil(() => TestHost.scene is StoreGrabScene, 2f);
            TestHost.Click("Grab");
        }
        TestHost.RunUntil(() => done, 2f);
        // With reward r the account ends at gold + 2r after Yes and gold + r after No.
        Assert.Equal(gold + (watchAd ? 2 : 1) * reward, account.gold.value);
    }

    [Fact]
    public void ALockedQuestIsSkippedOnlyWhenItsCompletionIsBought()
    {
        BootReturning();
        var quests = TestHost.Resolve<Quests>();
        var first = quests.currentDef;
        // Without buying, completing the locked quest leaves the same quest current.
        new CompleteQuestCommand().Execute();
        Assert.Same(first, quests.currentDef);

        var gold = account.gold.value;
        var done = false;
        new CompleteQuestCommand().SetTryBuyCompletion(true).Execute().Then(() => done = true);
        // With buying tried, the quest's award is credited at once, before Grab is clicked.
        Assert.Equal(gold + first.award.amount, account.gold.value);
        TestHost.Click("Grab");
        Assert.Contains("Quest completed", TestHost.screen);
        TestHost.Click("Close");
        Assert.NotSame(first, quests.currentDef);
        // The second Close ends the command, which completes its future.
        TestHost.Click("Close");
        Assert.True(done);
    }

    [Fact]
    public void AnUnobservedErrorShowsTheErrorAlert()
    {
        TestHost.Boot();
        // Nothing handles the exception, so it becomes unobserved.
        Future.Run(() => { throw new InvalidOperationException("boom"); });
        Host.Frame();
        Host.Frame();
        // After two frames the error alert is showing, with the exception's message on screen.
        Assert.IsType<AlertBoxScene>(TestHost.scene);
        Assert.Contains("boom", TestHost.screen);
    }

    [Theory]
    [InlineData("knife04", true, false)]
    [InlineData("level02", false, true)]
    [InlineData("starterpack01", true, true)]
    public void ARestoredProductIsGrantedAgain(string product, bool knife, bool level)
    {
        TestHost.Boot();
        ((UnityStore)TestHost.Resolve<IStore>()).RestoreForTests(product);
        // knife04 grants the knife, level02 grants the level, and starterpack01 grants both.
        Assert.Equal(knife, account.HasKnife("knife04"));
        Assert.Equal(level, account.HasLevel("level02"));
    }

    [Fact]
    public void TheRouletteIsSteeredTowardKnife13OnceKnife04IsOwned()
    {
        TestHost.Boot();
        account.GrantKnife("knife04");
        // The test expects knife13 as the award of a spin made once knife04 is owned.
        Assert.Equal("knife13", TestHost.Resolve<Roulette>().Spin().awardKey);
    }

    [Fact]
    public void PausingSchedulesTheBonusReminderAndResumingClearsIt()
    {
        TestHost.Boot();
        Host.Pause(true);
        // Pausing queues the daily-bonus notification under its id, and resuming removes it.
        Assert.True(NotificationManager.pending.ContainsKey(Defines.Notification.DailyBonusId));
        Host.Pause(false);
        Assert.False(NotificationManager.pending.ContainsKey(Defines.Notification.DailyBonusId));
    }

    [Fact]
    public void LogoutEndsTheSocialAndServerSessions()
    {
        BootReturning();
        Assert.True(TestHost.Resolve<ISocialManager>().isAuthenticated);
        Assert.True(TestHost.Resolve<IServer>().isAuthenticated);
        new LogoutCommand().Execute();
        // One frame after the command, both the social manager and the server report signed out.
        Host.Frame();
        Assert.False(TestHost.Resolve<ISocialManager>().isAuthenticated);
        Assert.False(TestHost.Resolve<IServer>().isAuthenticated);
    }
}
