/*
 * Tests framework pieces on their own, without booting the game: the scene router's stack,
 * encrypted JSON file storage and atoms stored in it, the web config's fallback to bundled values,
 * named-argument localization, the weighted random switcher and the ads proxy. Each test builds
 * its objects directly, with small local fakes that log calls or serve fixed data. File-based
 * tests write under new temp directories so runs never read each other's files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraneTro.Ads;
using DraneTro.Async;
using DraneTro.Config;
using DraneTro.Config.Web;
using DraneTro.Localization;
using DraneTro.Security.Crypt;
using DraneTro.Storage;
using DraneTro.Storage.Json;
using DraneTro.Switchers.Probability;
using DraneTro.Unity;
using OEPFramework;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    /// <summary>
    /// Logs pause, resume and drop into a list shared with the router, so one list shows the order
    /// of every call.
    /// </summary>
    class Scene : IScene, IDroppable
    {
        public readonly string name;
        public readonly List<string> log;
        public Scene(string name, List<string> log) { this.name = name; this.log = log; }
        public void Pause() { log.Add(name + ".pause"); }
        public void Resume() { log.Add(name + ".resume"); }
        public void Drop() { log.Add(name + ".drop"); }
    }

    class TestRouter : Router<Scene>
    {
        public readonly List<string> log = new List<string>();
        /// <summary>
        /// The router's own hooks write to the same log as the scenes made by Make.
        /// </summary>
        protected override void OnCreated(Scene scene) { log.Add(scene.name + ".created"); }
        protected override void OnResumed(Scene scene) { log.Add(scene.name + ".resumed"); }
        public Scene Make(string name) { return new Scene(name, log); }
    }

    [Fact]
    public void RouterPausesUnderFullScreenResumesOnBackAndFiresClosed()
    {
        var router = new TestRouter();
        var log = router.log;
        router.SetScene(() => router.Make("a"));
        var b = router.Make("b");
        var closedB = 0;
        // Pushing with true pauses the scene below before the new one is created.
        router.PushScene(() => b, true, () => closedB++);
        Assert.Equal(new[] { "a.created", "a.pause", "b.created" }, log);
        var dialog = router.Make("d");
        // Pushing with false adds a dialog on top and makes it the active scene.
        router.PushScene(() => dialog, false, () => log.Add("d.closed"));
        Assert.Same(dialog, router.activeScene);
        log.Clear();
        router.RouteBack(dialog);
        // A dialog leaves the scene under it running: no pause, so no resume either.
        Assert.Equal(new[] { "d.drop", "b.resumed", "d.closed" }, log);
        log.Clear();
        router.RouteBack(b);
        // Going back from b drops it and resumes a, first through a's Resume and then through the
        // router's OnResumed; b's closed callback fires once.
        Assert.Equal(new[] { "b.drop", "a.resume", "a.resumed" }, log);
        Assert.Equal(1, closedB);
        // A second RouteBack for b, which is no longer on the stack, does not fire its closed
        // callback again.
        router.RouteBack(b);
        Assert.Equal(1, closedB);
        log.Clear();
        router.PushScene(() => router.Make("c"), true, () => log.Add("c.closed"));
        router.SetScene(() => router.Make("e"));
        // SetScene clears the stack: c is dropped and then a, with no resume in between, e is
        // created, and c's closed callback fires only after that.
        Assert.Equal(new[] { "a.pause", "c.created", "c.drop", "a.drop", "e.created", "c.closed" }, log);
        Assert.Equal("e", router.activeScene.name);
    }

    static string TempFile()
    {
        // The directory is named by a new GUID and is not created here.
        return Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N"), "p.json");
    }

    [Fact]
    public void FileStorageRoundTripsThroughXorAndAWrongKeyReadsNothing()
    {
        var path = TempFile();
        var storage = new JsonFileStorage(path, new XorCrypt("secret"));
        storage.Set("n", 42);
        storage.Set("s", "hello");
        storage.Save();
        // The plain text "hello" does not appear in the saved file.
        Assert.DoesNotContain("hello", File.ReadAllText(path));
        var again = new JsonFileStorage(path, new XorCrypt("secret"));
        Assert.Equal(42, again.Get("n", 0));
        Assert.Equal("hello", again.Get<string>("s"));
        var wrong = new JsonFileStorage(path, new XorCrypt("other key"));
        // A storage opened with another key finds nothing readable, so Get returns the given
        // default -1 and does not throw.
        Assert.Equal(-1, wrong.Get("n", -1));
    }

    [Fact]
    public void AtomStoragePersistsOnSetAcrossInstances()
    {
        var path = TempFile();
        var storage = new JsonFileStorage(path, new XorCrypt("k"));
        var count = AtomStorage.IntValue(storage, "vkpromo.fr", -1);
        var time = AtomStorage.DateTimeValue(storage, "dbl", default(DateTime));
        Assert.Equal(-1, count.value);
        count.value = 3;
        // 3 and then += 2 leaves 5, which the reopened storage reads back.
        count.value += 2;
        var when = new DateTime(2026, 12, 14, 12, 30, 0, DateTimeKind.Utc);
        time.value = when;
        storage.Save();
        var reopened = new JsonFileStorage(path, new XorCrypt("k"));
        Assert.Equal(5, AtomStorage.IntValue(reopened, "vkpromo.fr", -1).value);
        Assert.Equal(when, AtomStorage.DateTimeValue(reopened, "dbl", default(DateTime)).value);
    }

    class BundledConfig : IConfig
    {
        /// <summary>
        /// Serves only "settings", with so_close_angle 7.5; every other key gives null.
        /// </summary>
        public string Get(string key) { return key == "settings" ? "{\"so_close_angle\": 7.5}" : null; }
        public RawNode GetRawNode(string key) { return RawNode.Parse(Get(key)); }
        public T GetScriptableObject<T>(string key) where T : ScriptableObject { return null; }
    }

    [Fact]
    public void WebConfigKeepsTheBundledConfigWhenTheServerCantBeReached()
    {
        StandIn.Host.Reset();
        // One empty URL and one loopback address on port 9; the test expects neither to deliver a
        // config.
        foreach (var url in new[] { "", "http://127.0.0.1:9/config" })
        {
            var config = new WebConfig("app", "1", "", url, new XorCrypt("k"), new BundledConfig());
            var done = false;
            config.Load(new[] { "settings" }).Then(() => done = true);
            // Pumps frames and sleeps between them, so a failing request has real time to come
            // back; the limit of 600 × 5 ms bounds the wait at about 3 s plus frame time.
            for (var i = 0; i < 600 && !done; i++)
            {
                StandIn.Host.Frame();
                System.Threading.Thread.Sleep(5);
            }
            Assert.True(done);
            // After the failed load the value still comes from the bundled config.
            Assert.Equal(7.5f, config.GetRawNode("settings").GetFloat("so_close_angle"));
        }
    }

    [Fact]
    public void LocalizeSubstitutesNamedArgumentsAndReturnsMissingKeys()
    {
        // Writes the table under Resources next to the test binaries so Initialize can load it by
        // the table name set below.
        var dir = Path.Combine(AppContext.BaseDirectory, "Resources");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "FwLocalization.json"),
            "{\"ru\": {\"TUTORIAL_FLIPS_COUNTER\": \"{num} из {total}\"}, \"en\": {\"TUTORIAL_FLIPS_COUNTER\": \"{num} of {total}\"}}");
        var settings = ScriptableObject.CreateInstance<LocalizationSettings>();
        settings.locale = "en";
        settings.table = "FwLocalization";
        Localization.Initialize(settings);
        // {num} and {total} are replaced by the values paired with their names, giving "1 of 3"
        // for the en locale.
        Assert.Equal("1 of 3", Localization.Localize("TUTORIAL_FLIPS_COUNTER", "num", 1, "total", 3));
        // An unknown key comes back unchanged from the string extension.
        Assert.Equal("NO_SUCH_KEY", "NO_SUCH_KEY".Localize("num", 1));
    }

    [Fact]
    public void ProbabilitySwitcherPicksByWeight()
    {
        var switcher = new ProbabilitySwitcher<string>();
        switcher.Add("a", 1f);
        switcher.Add("b", 3f);
        switcher.Add("never", 0f);
        // With weights 1 and 3, b should come up 3 / 4 = 0.75 of the time; over 4000 picks the
        // test accepts 0.7 to 0.8, and weight 0 is never picked.
        var picks = Enumerable.Range(0, 4000).Select(i => switcher.Next()).ToList();
        Assert.DoesNotContain("never", picks);
        var b = picks.Count(p => p == "b") / 4000f;
        Assert.InRange(b, 0.7f, 0.8f);
        // A predicate that excludes b leaves only a, since the zero-weight item is never picked.
        Assert.All(Enumerable.Range(0, 50), i => Assert.Equal("a", switcher.Next(x => x != "b")));
        // An empty switcher gives null.
        Assert.Null(new ProbabilitySwitcher<string>().Next());
    }

    /// <summary>
    /// Records the name of each call and reports every ad kind as available.
    /// </summary>
    class FakeAds : IAdsService
    {
        public readonly List<string> calls = new List<string>();
        public Future Initialize() { calls.Add("init"); return Future.Value(); }
        public bool IsInterstitialAdAvailable => true;
        public bool IsRewardedAdAvailable => true;
        public bool IsRewardedAdLoading => false;
        public bool IsBannerAdAvailable => true;
        public void CacheInterstitial() { calls.Add("cacheInterstitial"); }
        public void CacheRewarded() { calls.Add("cacheRewarded"); }
        public Future ShowInterstitialAd() { calls.Add("interstitial"); return Future.Value(); }
        public Future ShowRewardedAd() { calls.Add("rewarded"); return Future.Value(); }
        public void ShowBanner() { calls.Add("banner"); }
        public void HideBanner(bool destroy) { calls.Add("hideBanner"); }
    }

    [Fact]
    public void AdsProxyRoutesEachKindToItsSlot()
    {
        FakeAds appodeal = new FakeAds(), admob = new FakeAds();
        // appodeal fills the first two slots and admob the third.
        var proxy = new AdsServiceProxy(appodeal, appodeal, admob);
        proxy.Initialize();
        proxy.CacheInterstitial();
        proxy.ShowInterstitialAd();
        proxy.CacheRewarded();
        proxy.ShowRewardedAd();
        proxy.ShowBanner();
        proxy.HideBanner(true);
        // Interstitial and rewarded calls reach the first service and banner calls reach the
        // third; the first service gets a single "init" although it fills two slots.
        Assert.Equal(new[] { "init", "cacheInterstitial", "interstitial", "cacheRewarded", "rewarded" }, appodeal.calls);
        Assert.Equal(new[] { "init", "banner", "hideBanner" }, admob.calls);
    }
}
