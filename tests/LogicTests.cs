/*
 * Tests game logic classes built directly, with Locator services registered by hand: knife flight
 * and scoring in Game, the tap and drag input modules, the local account, the daily bonus, the VK
 * promo, ad pacing and quests. The constructor gives each test a new temp data path, resets the
 * host, clears Locator and registers the PlayerPrefs storage and the analytics wrapper the classes
 * resolve. The JSON fixtures use round numbers so that expected angles, flips, scores and gold can
 * be worked by hand from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.game.logic.account;
using Assets.game.logic.account.local;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.analytics.AppMetrica;
using Assets.game.logic.dailyBonus;
using Assets.game.logic.playground;
using Assets.game.logic.quests;
using Assets.game.logic.vkpromo;
using Assets.game.model.ads;
using Assets.game.model.dailyBonus;
using Assets.game.model.knife;
using Assets.game.model.quests;
using Assets.game.model.shared.award;
using Assets.game.model.vkpromo;
using Assets.game.scenes.game;
using Assets.game.scenes.game.inputModules;
using DraneTro.Ads;
using DraneTro.Ads.AdMob;
using DraneTro.Quests;
using DraneTro.Storage;
using DraneTro.Unity;
using OEPFramework;
using UnityEngine;
using Xunit;
using static Assets.game.logic.playground.Knife.State;

public class LogicTests
{
    /// <summary>
    /// k1 has two speeds, Slow and Medium; k2 and k3 have only Medium and carry one skill each.
    /// </summary>
    const string Knives = "{'knives':[{'id':'k1','modes':['Slow','Medium']},{'id':'k2','modes':['Medium'],'skill':'SuccessDeflection'},{'id':'k3','modes':['Medium'],'skill':'PerfectGold'}]}";
    /// <summary>
    /// At Medium a force of 1000 flies 1 s and turns exactly once; at Slow it flies 2 s and turns twice.
    /// </summary>
    const string Settings = "{'knife_modes':{'Slow':{'gravity':1000,'turn_rate':360},'Medium':{'gravity':2000,'turn_rate':360}},'success_angle':30,'perfect_angle':8,'fall_time':0.5," +
        "'score_step':3,'gold_per_flip':1,'gold_per_perfect':2,'gold_per_step':5,'skill_success_deflection':20,'skill_perfect_gold':5}";

    /// <summary>
    /// The same storage is registered in Locator and also written directly by the daily bonus test.
    /// </summary>
    readonly IStorage m_storage = new PlayerPrefsStorage();

    public LogicTests()
    {
        // Each test gets its own data folder under the temp path before the host is reset.
        StandIn.Host.dataPath = Path.Combine(Path.GetTempPath(), "logic-" + Guid.NewGuid());
        StandIn.Host.Reset();
        Locator.Clear();
        Locator.Register<IStorage>(m_storage);
        Locator.Register<IAnalytics>(new AppMetricaAnalytics());
    }

    static Game NewGame(string knifeId)
    {
        var game = new Game(RawNode.Parse(Knives), RawNode.Parse(Settings));
        game.SetKnifeMode(knifeId, KnifeMode.Medium);
        game.Restart();
        // One fixed update after Restart settles the knife: Restart leaves it BornStatic and the
        // update moves it to Freeze, ready to throw.
        game.Update(Time.fixedDeltaTime);
        return game;
    }

    /// <summary>
    /// Steps the flight until the knife stands or lies; gives the states it went through.
    /// </summary>
    static List<Knife.State> Fly(Game game, float force)
    {
        var states = new List<Knife.State>();
        // Subscribes only for this throw, so the list holds the states of this flight alone.
        game.knife.stateChanged += states.Add;
        game.Throw(force);
        // Stops once the knife leaves Flying and Falling, with a cap of 500 updates.
        for (var i = 0; i < 500 && (game.knife.state == Flying || game.knife.state == Falling); i++)
            game.Update(Time.fixedDeltaTime);
        game.knife.stateChanged -= states.Add;
        return states;
    }

    [Fact]
    public void ThrowsLandUprightOrPerfectCountingFlipsScoreStepsAndGold()
    {
        var game = NewGame("k1");
        var infos = new List<ThrowInfo>();
        int flips = 0, score = -1;
        game.onThrowSuccess += infos.Add;
        game.knife.onFlip += () => flips++;
        game.scoreChanged += s => score = s;

        // 378 degrees: 18 off upright is a success but not perfect.
        Assert.Equal(new[] { Flying, Freeze }, Fly(game, 1050));
        Assert.Equal(1, flips);
        // 720 degrees: two perfect flips; the score passes the step of 3.
        Fly(game, 2000);
        Assert.Equal(3, flips);
        Fly(game, 1000);
        // 1000 turns 360°, one more perfect flip, which makes the score 1 + 2 + 1 = 4.
        Assert.Equal(4, score);

        // flips, score earned, perfect row, step, then gold for flips, perfects and the step
        Assert.Equal(new[] { "1 1 0 -1 1 0 0", "2 2 1 1 2 2 5", "1 1 2 -1 1 4 0" }, infos.ConvertAll(i =>
            string.Join(" ", i.flips, i.score, i.perfectRow, i.extraStep, i.flipsGold, i.perfectGold, i.extraStepGold)));
    }

    [Fact]
    public void AMissFallsThenLiesFreeAndRestartSettlesTheKnife()
    {
        var game = NewGame("k1");
        var misses = new List<float>();
        game.knife.throwFail += misses.Add;

        // 1200 turns 432°, 72° past one turn and outside 30, so the knife falls and lies free.
        Assert.Equal(new[] { Flying, Falling, Free }, Fly(game, 1200));
        // A throw that barely turns misses by the rest of the turn.
        game.Restart();
        game.Update(Time.fixedDeltaTime);
        Fly(game, 300);
        // The 300 throw turns only 108°, 252° short of a full turn.
        Assert.Equal(72f, misses[0], 3);
        Assert.Equal(252f, misses[1], 3);

        var log = new List<string>();
        game.knife.onReset += () => log.Add("reset");
        game.knife.stateChanged += s => log.Add(s.ToString());
        // Restart does not reset the knife at once: it becomes BornStatic, and onReset and Freeze
        // come on the next update.
        game.Restart();
        Assert.Equal(BornStatic, game.knife.state);
        game.Update(Time.fixedDeltaTime);
        Assert.Equal(new[] { "reset", "Freeze" }, log);
    }

    [Fact]
    public void SkillsWidenTheSuccessAngleOrAddPerfectGold()
    {
        // 396 degrees: 36 off upright misses, unless the knife deflects a success.
        Assert.Equal(Free, Fly(NewGame("k1"), 1100)[2]);
        var deflecting = NewGame("k2");
        ThrowInfo info = default(ThrowInfo);
        deflecting.onThrowSuccess += i => info = i;
        // With skill_success_deflection 20, k2 counts the same 396° throw as a success and reports
        // its skill.
        Assert.Equal(Freeze, Fly(deflecting, 1100)[1]);
        Assert.Equal(SkillType.SuccessDeflection, info.skill);

        var golden = NewGame("k3");
        golden.onThrowSuccess += i => info = i;
        Fly(golden, 1050);
        // At 18° off upright the throw is not perfect, so the perfect-gold skill does not apply.
        Assert.Equal(SkillType.None, info.skill);
        Fly(golden, 1000);
        Assert.Equal(SkillType.PerfectGold, info.skill);
        // A perfect 360° throw triggers the skill, which pays skill_perfect_gold, 5.
        Assert.Equal(5, info.skillGold);
    }

    [Fact]
    public void ASlowerModeFliesLongerAndTurnsMore()
    {
        var game = NewGame("k1");
        var modes = new List<KnifeMode>();
        game.knifeModeChanged += modes.Add;
        game.SetKnifeMode("k1", KnifeMode.Slow);
        // Only the switch to Slow is seen, because the Medium set in NewGame came before the
        // subscription.
        Assert.Equal(new[] { KnifeMode.Slow }, modes);
        var flips = 0;
        game.knife.onFlip += () => flips++;
        // At Slow, gravity 1000 gives about 2 s of flight, twice Medium's update count, and two
        // flips; the ranges allow one extra update.
        Assert.InRange(FlightUpdates(game), 100, 101);
        Assert.Equal(2, flips);
        game.SetKnifeMode("k1", KnifeMode.Medium);
        Assert.InRange(FlightUpdates(game), 50, 51);
        Assert.Equal(3, flips);
    }

    static int FlightUpdates(Game game)
    {
        var updates = 0;
        game.Throw(1000);
        // Counts only the Flying updates; falling is not included.
        for (; game.knife.state == Flying; updates++)
            game.Update(Time.fixedDeltaTime);
        return updates;
    }

    static List<InputModuleState> Track(IInputModule input)
    {
        var states = new List<InputModuleState>();
        // Subscribing before Activate records the first WaitingForTouch that activation gives.
        input.stateChanged += states.Add;
        input.SetKnifeMode(KnifeMode.Medium);
        input.Activate();
        return states;
    }

    static void Frames(IInputModule input, int count)
    {
        for (var i = 0; i < count; i++) { StandIn.Host.Frame(); input.Update(); }
    }

    [Fact]
    public void TapChargesWhileHeldAtTheModeRateAndAWeakReleaseThrowsNothing()
    {
        var settings = ScriptableObject.CreateInstance<StandaloneInputModuleSettings>();
        // The rate is looked up by knife mode: Medium charges at 1 and Fast at 2.
        settings.chargeRates = new[] { 1f, 1f, 2f, 2f };
        var input = new StandaloneInputModule(100f, 1000f, settings);
        var states = Track(input);

        StandIn.Host.Press(10, 10);
        Frames(input, 2);
        // A release after two frames is too weak: the module returns to WaitingForTouch without
        // entering Throw.
        StandIn.Host.Release();
        Frames(input, 1);

        StandIn.Host.Press(10, 10);
        Frames(input, 31);
        Assert.Equal(0.5f, input.force01.value, 3);
        StandIn.Host.Release();
        Frames(input, 1);
        Assert.Equal(InputModuleState.Throw, input.state);
        // force is force01 times the maximum of 1000 here, so 0.5 gives 500.
        Assert.Equal(500f, input.force.value, 1);
        Frames(input, 1);
        Assert.Equal("WaitingForTouch Accelerating WaitingForTouch Accelerating Throw WaitingForTouch", string.Join(" ", states));

        input.SetKnifeMode(KnifeMode.Fast);
        StandIn.Host.Press(10, 10);
        Frames(input, 16);
        // At Fast's doubled rate, 16 frames reach the same 0.5 that took 31 frames at Medium.
        Assert.Equal(0.5f, input.force01.value, 3);
    }

    [Fact]
    public void DragForceIsScaledByTheReferenceHeightAndMultiplier()
    {
        // The reference height is twice the screen height and the multiplier is 2.
        var input = new MobileInputModule(Screen.height * 2f, 2f, 100f, 1000f);
        Track(input);
        StandIn.Host.Press(10, 500);
        Frames(input, 1);
        StandIn.Host.Move(10, 400);
        Frames(input, 1);
        // A drag of 100 px is scaled by the reference ratio 2 and the multiplier 2: 100 × 2 × 2 =
        // 400.
        Assert.Equal(400f, input.force.value, 1);
        StandIn.Host.Release();
        Frames(input, 1);
        Assert.Equal(InputModuleState.Throw, input.state);
    }

    /// <summary>
    /// Every account built here gets the same settings, so a second account reads back what the
    /// first one saved.
    /// </summary>
    LocalAccount NewAccount()
    {
        var settings = ScriptableObject.CreateInstance<LocalAccountSettings>();
        settings.startGold = 100;
        settings.startKnife = "k1";
        settings.startLevel = "l1";
        settings.spinGoldFee = 200;
        return new LocalAccount(settings);
    }

    [Fact]
    public void AccountGrantsEveryAwardSpendsOnSpinsAndKeepsItAll()
    {
        var account = NewAccount();
        // Spinning needs 200 gold or a ticket; the start gold is 100 and there are no tickets.
        Assert.False(account.CanSpin());
        account.GrantAward(new AwardDef(AwardType.Gold, null, 150));
        account.GrantAward(new AwardDef(AwardType.Ticket, null, 1));
        account.GrantAward(new AwardDef(AwardType.Knife, "k2", 1));
        account.GrantAward(AwardDef.NewLevelAward("l2"));
        account.GiveFlipReward(5, 12);
        account.GiveFlipReward(5, 7);
        // Selecting a knife that is not owned throws.
        Assert.Throws<InvalidOperationException>(() => account.SelectKnife("k3"));
        account.SelectKnife("k2");
        account.SelectLevel("l2");
        account.Spin(SpinType.Gold);
        account.Spin(SpinType.Tickets);

        var again = NewAccount();
        // 100 + 150 + 5 + 5 gold from the two flip rewards, minus the 200 gold spin fee, gives 60;
        // the ticket spin uses the single ticket.
        Assert.Equal(60, again.gold.value);
        Assert.Equal(0, again.tickets.value);
        // The best score keeps the higher of 12 and 7.
        Assert.Equal(12, again.bestScore.value);
        Assert.True(again.HasKnife("k2") && again.HasLevel("l2") && !again.HasKnife("k3"));
        Assert.Equal("k2", again.activeKnife.value);
        Assert.Equal("l2", again.activeLevel.value);
    }

    [Fact]
    public void DailyBonusIsReadyAtOnceAfterGrantFirstAndPaysTheLargerOfMinAndFeeShare()
    {
        Locator.Register<IAccount>(NewAccount());
        var def = new DailyBonusDef(RawNode.Parse("{'first':{'interval_minutes':60,'award_min':50,'award_roulette_percent':0.5},'default':{'interval_minutes':1440,'award_min':300,'award_roulette_percent':0.25}}"));
        var bonus = new DailyBonus(def);
        Assert.False(bonus.hasBonus.value);
        // Before GrantFirst the first interval of 60 minutes is still running, and Take fails with
        // an InvalidOperationException.
        Assert.InRange(bonus.timeLeft.value.TotalMinutes, 59.9, 60);
        Exception error = null;
        bonus.Take().Catch<InvalidOperationException>(e => { error = e; });
        Assert.NotNull(error);

        bonus.GrantFirst();
        Assert.True(bonus.hasBonus.value);
        // The granted first bonus is still ready after a restart.
        Assert.True(new DailyBonus(def).hasBonus.value);
        int gold = 0;
        bonus.Take().Then(r => { gold = r.gold; });
        // 200 * 0.5 beats the minimum of 50; afterwards the default award waits a day.
        Assert.Equal(100, gold);
        Assert.False(bonus.hasBonus.value);
        Assert.InRange(bonus.timeLeft.value.TotalHours, 23.9, 24);

        // Two days later the default award is due, and its minimum of 300 beats 200 * 0.25.
        m_storage.Set("dbl", DateTime.Now.AddDays(-2));
        new DailyBonus(def).Take().Then(r => { gold = r.gold; });
        Assert.Equal(300, gold);
    }

    static void Settle()
    {
        // Ten frames give queued replies time to arrive.
        for (var i = 0; i < 10; i++) StandIn.Host.Frame();
    }

    [Fact]
    public void VkPromoErrorsAndCountsAllInvitableFriendsBeyondThePage()
    {
        Locator.Register<IAdsService>(new AdMobAdsService("app", new AdMobAdUnitIDs(), true));
        Locator.Register(new Ads(new AdsDef(RawNode.Parse("{}"))));
        var promo = new VkPromo(new VkPromoDef(RawNode.Parse(
            "{'login_award':{'type':'gold','amount':200},'friend_invite_award':{'type':'gold','amount':500},'friends_required_initial':3,'friends_required_step':2}")));
        Exception joinError = null;
        // Joining before Login fails with a VKException.
        promo.JoinToGroup(7654321).Catch<VKException>(e => { joinError = e; });
        Assert.NotNull(joinError);

        promo.Login();
        Settle();
        VK.Sdk.Api.Model.VKUser[] page = null;
        promo.GetInvitableFriends(2, 10, "en").Then(u => { page = u; });
        Exception memberError = null;
        promo.IsMemberGroup(1, "100").Catch<VKException>(e => { memberError = e; });
        joinError = null;
        promo.JoinToGroup(1).Catch<VKException>(e => { joinError = e; });
        Settle();
        Assert.Equal(2, page.Length);
        // The page holds only the 2 friends requested, while the count covers all 22 invitable
        // friends.
        Assert.Equal(22, promo.invitableFriendsCount.value);
        // The membership check and the join both fail with a VKException even after Login.
        Assert.NotNull(memberError);
        Assert.NotNull(joinError);

        // A request that fails after signing out fails its future.
        Exception userError = null;
        promo.GetUserInfo("100", "en").Catch<VKException>(e => { userError = e; });
        // Signing out comes before the pending request gets its reply.
        promo.Logout();
        Settle();
        Assert.NotNull(userError);
    }

    [Fact]
    public void InterstitialComesEveryNDefeatsAndRewardedAdsPayInTurn()
    {
        var service = new AdMobAdsService("app", new AdMobAdUnitIDs(), true);
        service.Initialize();
        Locator.Register<IAdsService>(service);
        var account = NewAccount();
        Locator.Register<IAccount>(account);
        // An interstitial comes every 2 defeats; the rewarded ads pay 25 and then 50.
        var ads = new Ads(new AdsDef(RawNode.Parse("{'interstitial_defeats':2,'game_rewarded_rewards':[25,50]}")));
        var ready = new List<bool>();
        for (var i = 0; i < 5; i++)
        {
            ads.OnGameDefeat();
            ready.Add(ads.IsGameInterstitialReady);
            if (ads.IsGameInterstitialReady)
                ads.ShowGameInterstitial();
        }
        // Showing the interstitial restarts the count, so it is ready on the second and fourth
        // defeats only.
        Assert.Equal(new[] { false, true, false, true, false }, ready);

        var rewards = new List<int>();
        for (var i = 0; i < 3; i++)
        {
            rewards.Add(ads.GetNextGameRewardedAdsReward());
            ads.ShowGameRewarded(rewards[i]);
        }
        // Once the list is used up, the last reward repeats; the gold is 100 + 25 + 50 + 50 = 225.
        Assert.Equal(new[] { 25, 50, 50 }, rewards);
        Assert.Equal(225, account.gold.value);
    }

    [Fact]
    public void QuestChainCountsOnlyMatchingFiltersResetsByTagAndMovesOn()
    {
        Locator.Register(new QuestSystem(null, m_storage));
        var system = Locator.Resolve<QuestSystem>();
        var def = new QuestsDef(RawNode.Parse("{'quests':[{'id':'perfect2','property':'flips','target':2,'filters':['perfect_flip'],'reset_tags':['end_of_perfect_flips_row'],'award':{'type':'gold','amount':150}},{'id':'score5','property':'score','target':5}]}"));
        var quests = new Quests(def);
        string[] perfect = { QuestDefines.Filters.PerfectFlip, QuestDefines.Filters.NormalSpeed };

        // The quest's filters and reset tags come from its def.
        system.IncrementProperty(QuestDefines.Properties.Flips, 1, new string[] { null, QuestDefines.Filters.NormalSpeed });
        // The first increment lacks the perfect_flip filter and is not counted, while this one is.
        system.IncrementProperty(QuestDefines.Properties.Flips, 1, perfect);
        Assert.Equal(1, quests.currentQuest.progress.value);
        // The row-end tag resets progress, because it is among the quest's reset_tags.
        system.ResetQuests(QuestDefines.Tags.EndOfPerfectFlipsRow);
        Assert.Equal(0, quests.currentQuest.progress.value);
        system.IncrementProperty(QuestDefines.Properties.Flips, 2, perfect);
        // Two matching flips reach the target of 2 and unlock the quest.
        Assert.True(quests.currentQuest.unlocked);

        Assert.Equal(150, quests.Complete().amount);
        // Completing pays the 150 gold award and moves on; a new Quests over the same def also
        // starts at score5, so the move is kept.
        Assert.Equal("score5", new Quests(def).currentQuest.id);
        // score5 has no filters, so an increment whose only filter is null still counts.
        system.IncrementProperty(QuestDefines.Properties.Score, 3, new string[] { null });
        Assert.Equal(3, quests.currentQuest.progress.value);
    }
}
