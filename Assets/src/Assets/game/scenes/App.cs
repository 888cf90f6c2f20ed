/*
 * Boots the game and then keeps it running. It shows a preloader, registers core services with the
 * Locator, runs the startup steps that can be asynchronous (HockeyApp, update check, login,
 * progress sync, remote config download), then builds the gameplay services from the loaded config
 * and opens the first scene. The steps are chained as Futures, so each one starts only after the
 * previous one completes. Every step writes a percentage to a shared Atom that the preloader view
 * reads. After startup, the class handles pause, quit, Escape, restored purchases and unhandled
 * errors.
 */
using System;
using System.Linq;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Ads;
using DraneTro.Ads.AdMob;
using DraneTro.Ads.Appodeal;
using DraneTro.Switchers;
using DraneTro.Switchers.Random;
using DraneTro.Switchers.Probability;
using DraneTro.Switchers.Single;
using DraneTro.Purchasing;
using DraneTro.Purchasing.Unity;
using DraneTro.Social;
using DraneTro.Social.GooglePlay;
using DraneTro.Security.Crypt;
using DraneTro.Config;
using DraneTro.Config.Resources;
using DraneTro.Config.Web;
using DraneTro.HockeyApp;
using DraneTro.Logging;
using UnityEngine;
using UnityEngine.UI;
using OEPFramework;
using DraneTro.Quests;
using DraneTro.Storage;
using DraneTro.Storage.Json;
using DraneTro.Unity;
using DraneTro.resources;
using TMPro;
using DraneTro.Localization;
using Assets.game.scenes.commands;
using Assets.game.logic.storeRepo;
using Assets.game.logic.account;
using Assets.game.logic.account.local;
using Assets.game.logic.analytics;
using Assets.game.logic.analytics.AppMetrica;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.knivesRepo;
using Assets.game.logic.knifeSetsRepo;
using Assets.game.logic.dailyBonus;
using Assets.game.logic.starterpack;
using Assets.game.logic.roulette;
using Assets.game.logic.ads;
using Assets.game.logic.stats;
using Assets.game.logic.tutorial;
using Assets.game.logic.server;
using Assets.game.logic.quests;
using Assets.game.logic.vkpromo;
using Assets.game.logic.adsStore;
using Assets.game.logic.rateUs;
using Assets.game.model.level;
using Assets.game.model.knife;
using Assets.game.model.knifeSet;
using Assets.game.model.dailyBonus;
using Assets.game.model.starterpack;
using Assets.game.model.roulette;
using Assets.game.model.ads;
using Assets.game.model.shared.store;
using Assets.game.model.shared.award;
using Assets.game.model.quests;
using Assets.game.model.vkpromo;
using Assets.game.views.preloader;
using Object = UnityEngine.Object;
using Assets.game.views.currencies;

namespace Assets.game.scenes
{
    /// <summary>
    /// Holds the service fields that later steps and the lifecycle handlers read, so a field is
    /// usable only after the step that assigns it has run.
    /// </summary>
    class App : LoopBehaviour
    {
        public CurrenciesModel currenciesModel { get; private set; }
        public CurrenciesView currenciesView { get; private set; }

        private AppRouter m_router;
        private AppSettings m_app;
        private ISocialManager m_social;
        private IServer m_server;
        private IConfig m_config;
        private IStorage m_storage;
        private Tutorial m_tutorial;
        private HockeyAppService m_hockeyApp;
        private QuestSystem m_questSystem;
        private IAdsService m_adsService;
        private Stats m_stats;
        private StoreRepo m_storeRepo;
        private IStore m_store;
        private IAccount m_account;
        private SwitcherOverride<string> m_knifeSwitcher;
        private SwitcherOverride<RouletteCategory> m_categorySwitcher;
        private DailyBonus m_dailyBonus;
        private Starterpack m_starterpack;
        private Ads m_ads;
        private PreloaderView m_preloaderView;
        /// <summary>
        /// Shared with the preloader's view model; SetProgress writes to it and the view reads it,
        /// with values rising from 20 to 99 during startup.
        /// </summary>
        private Atom<int> m_progressAtom = Atom.Value(0);

        /// <summary>
        /// Synchronous setup runs here first: logging, app settings, UI root, localization, router
        /// and error hooks. This must happen before any Future step runs, because those steps
        /// resolve views, localize text and report errors through the router.
        /// </summary>
        public App()
        {
            LogManager.factory = new DraneTro.Logging.Unity.UnityLoggerFactory() { logType = DraneTro.Logging.Unity.UnityLoggerFactory.LogType.Console };

            m_app = Resources.Load<AppSettings>( Defines.System.App );
            Locator.Register(new ResourcesService(m_app.resourceAtlases));
            UIViews.root = FindObjectOfType<Canvas>().rootCanvas.transform;
            Localization.Initialize(Resources.Load<LocalizationSettings>(Defines.System.Localization));
            m_router = new AppRouter(this);
            Locator.Register<IAppRouter>(m_router);
            // Both hooks route errors to ShowError, which uses m_router, so the router must be
            // created before either hook can fire.
            Future.UnobservedError += OnFutureUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += OnDomainUnhandledException;
            // Passing false reaches no member of m_dailyBonus, which is why this call is valid
            // here while that field is still null; it registers the notification with a null time.
            RegisterDailyBonusNotification(false);
            m_preloaderView = UIViews.Resolve<PreloaderView, IPreloaderViewModel>(Defines.UI.Preloader, new PreloaderViewModel()
            {
                progress = m_progressAtom
            });
            m_preloaderView.Show();
            SetProgress(20);
            // Order matters: registration reads m_app, and RegisterLogic reads config nodes that
            // exist only after SetupCore has downloaded them. ConstructApp needs every registered
            // service. Because each Then waits for the Future returned by the previous lambda, a
            // step that fails stops the rest of the chain.
            Future.Value().
                Then(() => InitAudio()).
                Then(() => RegisterCore()).
                Then(() => SetupCore()).
                Then(() => RegisterLogic()).
                Then(() => SetupLogic()).
                Then(() => ConstructApp());
        }

        /// <summary>
        /// Creates the services that do not depend on downloaded config and publishes them through
        /// the Locator. The config object is created here, but its remote data is loaded later in
        /// SetupCore.
        /// </summary>
        void RegisterCore()
        {
            SetProgress(40);
            Locator.Register(m_app);
            // Assigning inside the call keeps the field and the registered instance identical;
            // OnApplicationQuit and OnApplicationPause save through this field.
            Locator.Register(m_storage = GetStorage(m_app));
            Locator.Register(GetLocalStorage(), Defines.ServiceNames.LocalStorage);
            Locator.Register(m_social = GetSocial());
            Locator.Register(m_server = GetServer(m_app));
            Locator.Register(m_config = GetConfig(m_app));
            Locator.Register(m_adsService = GetAdsService(m_config));
            Locator.Register(GetAnalytics());
            Locator.Register(m_tutorial = GetTutorial());
            Locator.Register(m_questSystem = GetQuestSystem(m_storage));
        }

        /// <summary>
        /// Runs the network and account steps one after another: HockeyApp, update check, optional
        /// login, progress sync, then config download. Each lambda returns a Future, so the next
        /// step waits for it to finish.
        /// </summary>
        Future SetupCore()
        {
            return Future.Run(() =>
            {
                SetProgress(50);
                return SetupHockeyApp(m_app);
            }).
                Then(() =>
                {
                    SetProgress(60);
                    return new CheckForUpdatesCommand(m_app.updateLink).Execute();
                }).
                Then(() =>
                {
                    SetProgress(70);
                    // Login is attempted only after the game tutorial is complete; a new player
                    // skips straight to the progress sync.
                    if (m_tutorial.Get(Defines.Tutorial.Game).completed)
                    { 
                        // Once the social-connect tutorial step is complete, login runs silently.
                        // The WhenComplete callback then marks that step complete, so the first
                        // login is the only one that is not silent.
                        var silent = m_tutorial.Get(Defines.Tutorial.SocialConnect).completed;
                        return new LoginCommand().SetSilent(silent).SetShowLock(false).Execute().
                            WhenComplete(() => m_tutorial.Get(Defines.Tutorial.SocialConnect).Complete());
                    }
                    else
                        return Future.Value();
                }).
                Then(() =>
                {
                    SetProgress(80);
                    // Runs after the login step, so it uses whatever login state that step left.
                    return new SyncProgressCommand().Execute();
                }).
                Then(() => {
                    SetProgress(90);
                    return DownloadConfig();
                });
        }

        /// <summary>
        /// Builds the gameplay services from config nodes. It must run after DownloadConfig because
        /// each Get* factory reads m_config. The three roulette switchers are registered under
        /// separate service names because two of them share the ISwitcher&lt;string&gt;-style
        /// generic registration pattern and are told apart by name.
        /// </summary>
        void RegisterLogic()
        {
            SetProgress(95);
            Locator.Register(m_stats = new Stats());
            Locator.Register(GetLevelsRepo(m_config));
            Locator.Register(GetKnivesRepo(m_config));
            Locator.Register(GetKnifeSetsRepo(m_config));
            Locator.Register<ISwitcher<RouletteCategory>>(m_categorySwitcher = GetRouletteCategorySwitcher(), Defines.ServiceNames.Switcher.ROULETTE_CATEGORY);
            Locator.Register<ISwitcher<RouletteItem>>(GetRouletteItemSwitcher(), Defines.ServiceNames.Switcher.ROULETTE_ITEM);
            Locator.Register<ISwitcher<string>>(m_knifeSwitcher = GetRouletteKnifeSwitcher(), Defines.ServiceNames.Switcher.ROULETTE_KNIVES);
            Locator.Register(GetRoulette(m_config));
            Locator.Register(m_account = GetAccount(m_config));
            Locator.Register(m_store = GetStore());
            Locator.Register(m_ads = GetAds(m_config));
            Locator.Register(m_storeRepo = GetStoreRepo(m_config));
            Locator.Register(m_dailyBonus = GetDailyBonus(m_config));
            Locator.Register(GetVkPromo(m_config));
            Locator.Register(GetAdsStore());
            Locator.Register(m_starterpack = GetStarterpack(m_config));
            Locator.Register(GetQuests(m_config));
            Locator.Register(GetRateUs());
        }

        /// <summary>
        /// Completes store, ads and roulette setup in that order. AddRouletteOverrideKnife reads
        /// m_account and resolves Roulette, both of which RegisterLogic registered.
        /// </summary>
        Future SetupLogic()
        {
            SetProgress(99);
            return Future.Value().
                Then(() => InitStore()).
                Then(() => InitAds()).
                Then(() => SetRouletteOverridesForSecondKnife());
        }

        /// <summary>
        /// Only a WebConfig has a remote load step; any other IConfig is treated as already loaded,
        /// and this returns a completed Future.
        /// </summary>
        Future DownloadConfig()
        {
            var web = m_config as WebConfig;

            if (web != null)
                return web.Load(Defines.Config.All.ToArray());
            else
                return Future.Value();
        }

        Future InitAudio()
        {
            return Future.Run(() =>
            {
                // Loads one AudioEvent asset for each path in Defines.Audio.PATHS, keeping the
                // same order, before Audio is initialized.
                var events = Defines.Audio.PATHS.Select(Resources.Load<AudioEvent>).ToArray();
                Audio.Init(events);
            });
        }

        Future SetupHockeyApp(AppSettings appSettings)
        {
            return Future.Run(() =>
            {
                HockeyAppSettings settings = Resources.Load<HockeyAppSettings>( Defines.System.HockeyApp );
                m_hockeyApp = new HockeyAppService(appSettings.hockeyAppID, settings);
            });
        }

        /// <summary>
        /// Subscribes the restore handler first, so restore callbacks raised while the store
        /// initializes are not lost. Only an uninitialized UnityStore gets product settings plus
        /// the "iap" config entry parsed into IAPData.
        /// </summary>
        Future InitStore()
        {
            m_store.productRestored += OnProductRestored;
            var unityStore = m_store as UnityStore;
            if (unityStore != null && !unityStore.isInitialized)
            {
                var settings = Resources.Load<UnityStoreProductsSettings>(Defines.System.UnityStore);
                var config = m_config.Get("iap");
                var iapData = JsonUtility.FromJson<IAPData>(config);
                return unityStore.Initialize(settings, iapData);
            }

            return Future.Value();
        }

        /// <summary>
        /// As with login, ad SDK initialization is skipped until the game tutorial is complete.
        /// </summary>
        Future InitAds()
        {
            return Future.Run(() =>
            {
                if (!m_tutorial.Get(Defines.Tutorial.Game).completed)
                    return Future.Value();
                return m_adsService.Initialize();
            });
        }

        /// <summary>
        /// Forces the roulette to offer knife04 as a rare knife and knife13 as a common knife for
        /// as long as the account does not own each one.
        /// </summary>
        void SetRouletteOverridesForSecondKnife()
        {
            AddRouletteOverrideKnife("knife04", "rare");
            AddRouletteOverrideKnife("knife13", "common");
        }

        /// <summary>
        /// Overrides the knife switcher and the category switcher together, so the roulette picks a
        /// knife category and the given knife. If the account already owns the knife, nothing is
        /// registered.
        /// </summary>
        void AddRouletteOverrideKnife(string knife, string rarity)
        {
            // Evaluated once now and again by the overrides. Both overrides share this closure, so
            // both depend on whether the account still lacks the knife.
            Func<bool> condition = () => !m_account.HasKnife(knife);
            if (condition())
            {
                var roulette = Locator.Resolve<Roulette>();
                // SingleSwitcher always yields this one knife id while the override is in effect.
                m_knifeSwitcher.Override(new SingleSwitcher<string>(knife), condition);
                var category = new RouletteCategory(roulette, new RouletteCategoryDef()
                {
                    type = "knife",
                    items = new[] { new RouletteItemDef()
                    {
                           type = "knife",
                           amountType = "single",
                           amount = 1f,
                           knifeRarity = rarity
                    }}
                });

                // The category is built on the fly with a single item: one knife of the given
                // rarity. It is not taken from the roulette config.
                m_categorySwitcher.Override(new SingleSwitcher<RouletteCategory>(category), condition);
            }
        }

        /// <summary>
        /// Final step: it builds the persistent currencies bar, removes the preloader, opens the
        /// first scene and attaches the runtime handlers.
        /// </summary>
        Future ConstructApp()
        {
            return Future.Run(() =>
            {
                currenciesModel = new CurrenciesModel(AddCurrency)
                {
                    onBackClick = OnRouteBack
                };
                currenciesView = UIViews.Resolve<CurrenciesView, ICurrenciesModel>(Defines.UI.Currencies, currenciesModel);
                currenciesView.Show();
                // The preloader is dropped only here, after every earlier step succeeded. A
                // failure earlier in the chain leaves it on screen, with ShowError's alert shown
                // over it.
                m_preloaderView.HideAndDrop();

                // A player who has not finished the game tutorial starts in the playground instead
                // of the main menu.
                if (!m_tutorial.Get(Defines.Tutorial.Game).completed)
                    m_router.OpenPlayground();
                else
                    m_router.OpenMainMenu();

                // Escape polling starts only now, so a back press during loading cannot call Back
                // on a scene that does not exist yet.
                LoopOn(Loops.UPDATE, OnUpdate);
                Audio.GetPlayer(Defines.Audio.MENU_THEME).Play();
                m_stats.Start();
                Engine.applicationQuit.Connect(OnApplicationQuit);
                Engine.applicationPause.Connect(OnApplicationPause);
                // The banner state is re-checked each time a scene is created or resumed.
                m_router.onSceneCreated += (IAppScene scene) => m_ads.CheckBanner();
                m_router.onSceneResumed += (IAppScene scene) => m_ads.CheckBanner();
            });
        }

        /// <summary>
        /// ExceptionObject is typed as object; the cast assumes that the thrown value is an
        /// Exception.
        /// </summary>
        void OnDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowError((Exception)e.ExceptionObject);
        }

        void OnFutureUnhandledException(Exception ex)
        {
            ShowError(ex);
        }

        /// <summary>
        /// Shows the exception message inside the localized "ERROR_DESC" text through the router's
        /// alert.
        /// </summary>
        void ShowError(Exception ex)
        {
            var title = Localization.Localize("ERROR_TITLE");
            var msg = Localization.Localize("ERROR_DESC", "message", ex.Message);
            m_router.Alert(title, msg, true);
        }

        /// <summary>
        /// On quit, the daily bonus notification is scheduled for the bonus time still left. Stats
        /// are stopped and storage is saved so progress survives.
        /// </summary>
        private void OnApplicationQuit(object[] args)
        {
            RegisterDailyBonusNotification(true);
            m_stats.Stop();
            m_storage.Save();
        }

        /// <summary>
        /// Pause schedules the daily bonus notification and resume registers it with a null time.
        /// Stats are stopped or restarted to match, and storage is saved in both cases.
        /// </summary>
        private void OnApplicationPause(object[] args)
        {
            // The first argument is the pause flag: true when the app goes to the background.
            var paused = (bool) args[0];
            RegisterDailyBonusNotification(paused);
            if(paused)
                m_stats.Stop();
            else
                m_stats.Start();
            m_storage.Save();
        }

        /// <summary>
        /// When on is false, the time is null. When on is true, the time is the daily bonus
        /// timeLeft value, which makes m_dailyBonus a requirement in that case.
        /// </summary>
        void RegisterDailyBonusNotification(bool on)
        {
            var txt = Localization.Localize("NOTIFICATION_BONUS");
            // For example, with 3 hours left on the bonus, on=true registers the notification with
            // a 3-hour TimeSpan, while on=false passes null.
            var time = on ? m_dailyBonus.timeLeft.value : default(TimeSpan?);
            new RegisterNotificationCommand(
                Defines.Notification.DailyBonusId,
                txt, time
            ).Execute();
        }

        /// <summary>
        /// Grants a restored purchase according to the product type in the store config. Product
        /// types other than the three cases are ignored.
        /// </summary>
        void OnProductRestored(string productId)
        {
            switch (m_storeRepo.GetProductType(productId))
            {
                case "knife":
                    m_account.GrantKnife(productId);
                    break;
                case "level":
                    m_account.GrantAward(AwardDef.NewLevelAward(productId));
                    break;
                case "starterpack":
                    // A starter pack is unpacked recursively: each award key goes back through
                    // this method and is handled by its own product type. For example, a pack
                    // holding a knife and a level grants both.
                    foreach (var award in m_starterpack.GetItem(productId).awards)
                        OnProductRestored(award.awardKey);
                    break;
            }
        }

        /// <summary>
        /// Writes into the Atom shared with the preloader view model, so the progress bar updates.
        /// </summary>
        void SetProgress(int progress)
        {
            m_progressAtom.value = progress;
        }

        /// <summary>
        /// Clicking a currency opens the store unless the store is already the current scene, which
        /// avoids opening it twice.
        /// </summary>
        void AddCurrency(string name)
        {
            if (m_router.currentSceneIsStore)
                return;

            m_router.OpenStore();
        }

        void OnRouteBack()
        {
            m_router.activeScene.Back();
        }

        /// <summary>
        /// In Unity, the Android back button arrives as KeyCode.Escape, so it triggers the same
        /// back navigation as the UI back button.
        /// </summary>
        void OnUpdate()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
                OnRouteBack();
        }

        static IStore GetStore()
        {
            return new UnityStore();
        }

        static AdsStore GetAdsStore()
        {
            return new AdsStore();
        }

        static QuestSystem GetQuestSystem(IStorage storage)
        {
            var settings = Resources.Load<DraneTro.Quests.QuestSystemSettings>(Defines.System.QuestSystem);
            return new QuestSystem(settings, storage);
        }

        static VkPromo GetVkPromo(IConfig config)
        {
            var promoNode = config.GetRawNode(Defines.Config.VkPromo);
            var promoDef = new VkPromoDef(promoNode);
            return new VkPromo(promoDef);
        }

        static IAnalytics GetAnalytics()
        {
            return new AppMetricaAnalytics();
        }

        static IStorage GetLocalStorage()
        {
            return new PlayerPrefsStorage();
        }

        /// <summary>
        /// Builds the save file path under persistentDataPath and adds a "/" only when one is
        /// missing. For example, "/data" with progressPath "p.json" gives "/data/p.json". The file
        /// is read and written through a XorCrypt made from progressCryptKey.
        /// </summary>
        static IStorage GetStorage(AppSettings app)
        {
            var progressPath = Application.persistentDataPath;
            if (!progressPath.EndsWith("/"))
                progressPath += "/";
            progressPath += app.progressPath;
            return new JsonFileStorage(progressPath, new XorCrypt(app.progressCryptKey));
        }

        public static ISocialManager GetSocial()
        {
            var settings = Resources.Load<GooglePlaySocialSettings>(Defines.System.GooglePlay);
            return new GooglePlaySocialManager(settings);
        }

        /// <summary>
        /// The name and build passed to WebConfig come from the cloud build manifest asset, not
        /// from AppSettings. A ResourcesConfig for that application name is passed as well.
        /// </summary>
        static IConfig GetConfig(AppSettings app)
        {
            var applicationName = app.applicationName;
            var applicationBuild = app.applicationBuild;
            var cryptKey = app.dataCryptKey;
            var serverConfigUrl = app.serverConfigUrl;
            var serverVersionUrl = app.serverVersionUrl;
            // The manifest is loaded as a TextAsset and parsed with JsonUtility; the cast fails if
            // the resource is missing or is not a TextAsset.
            var manifestAsset = (TextAsset)Resources.Load(Defines.System.UnityCloudBuildManifest);
            var manifest = JsonUtility.FromJson<CloudBuildManifest>(manifestAsset.text);
            applicationName = manifest.cloudBuildTargetName;
            applicationBuild = manifest.buildNumber;
            return new WebConfig(applicationName, applicationBuild, serverVersionUrl, serverConfigUrl, 
                new XorCrypt( cryptKey ), new ResourcesConfig(applicationName));
        }
        
        /// <summary>
        /// Reads AdMob ids and the Appodeal key from the config's AdMob node, so it needs the
        /// config to already hold that node. The proxy receives the Appodeal service as its first
        /// two arguments and the AdMob service as its third.
        /// </summary>
        static IAdsService GetAdsService(IConfig config)
        {
            var admobDef = new AdmobAdsDef( config.GetRawNode(Defines.Config.AdsAdmob) );
            var adUnits = new AdMobAdUnitIDs()
            {
                banner = admobDef.bannerAdUnitID,
                interstitial = admobDef.interstitialAdUnitID,
                rewarded = admobDef.rewardedAdUnitID
            };

            var admobService = new AdMobAdsService( admobDef.appID, adUnits,
                isAdsTesting());

            var appodealService = new AppodealRewardedAdsService( admobDef.appodealKey,
                isAdsTesting());

            return new AdsServiceProxy(appodealService, appodealService, admobService);
        }

        static bool isAdsTesting()
        {
            return false;
        }

        static IServer GetServer(AppSettings app)
        {
            return new OfflineServer(app.serverApiUrl, app.serverCryptKey, 5);
        }

        static StoreRepo GetStoreRepo(IConfig config)
        {
            var node = config.GetRawNode(Defines.Config.Store);
            var def = new StoreDef(node);
            return new StoreRepo(def);
        }

        static KnivesRepo GetKnivesRepo(IConfig config)
        {
            var node = config.GetRawNode(Defines.Config.Knives);
            var def = new KnivesRepoDef(node);
            return new KnivesRepo(def);
        }

        static LevelsRepo GetLevelsRepo(IConfig config)
        {
            var node = config.GetRawNode(Defines.Config.Levels);
            var def = new LevelsRepoDef(node);
            return new LevelsRepo(def);
        }

        static KnifeSetsRepo GetKnifeSetsRepo(IConfig config)
        {
            var node = config.GetRawNode(Defines.Config.KnifeSets);
            var def = new KnifeSetsDef(node);
            return new KnifeSetsRepo(def);
        }

        /// <summary>
        /// Unlike the other factories, which parse raw nodes, this one reads the account settings
        /// as a ScriptableObject through the config.
        /// </summary>
        static IAccount GetAccount(IConfig config)
        {
            var settings = config.GetScriptableObject<LocalAccountSettings>(Defines.Config.Account);
            return new LocalAccount(settings);
        }

        static Ads GetAds(IConfig config)
        {
            var node = config.GetRawNode(Defines.Config.Ads);
            var def = new AdsDef(node);
            return new Ads(def);
        }

        static Tutorial GetTutorial()
        {
            return new Tutorial();
        }

        static RateUs GetRateUs()
        {
            return new RateUs();
        }

        static Quests GetQuests(IConfig config)
        {
            var node = config.GetRawNode(Defines.Config.Quests);
            var def = new QuestsDef(node);
            return new Quests(def);
        }

        static Starterpack GetStarterpack(IConfig config)
        {
            var node = config.GetRawNode(Defines.Config.Starterpack);
            var def = new StarterpackDef(node);
            return new Starterpack(def);
        }

        static DailyBonus GetDailyBonus(IConfig config)
        {
            var node = config.GetRawNode(Defines.Config.DailyBonus);
            var def = new DailyBonusDef(node);
            return new DailyBonus(def);
        }

        /// <summary>
        /// The category and item switchers wrap a probability switcher, while the knife switcher
        /// wraps a random one. Each is wrapped in SwitcherOverride so that AddRouletteOverrideKnife
        /// can place a conditional override on top of it.
        /// </summary>
        static SwitcherOverride<RouletteCategory> GetRouletteCategorySwitcher()
        {
            return SwitcherOverride.From<RouletteCategory>(new ProbabilitySwitcher<RouletteCategory>());
        }

        static SwitcherOverride<RouletteItem> GetRouletteItemSwitcher()
        {
            return SwitcherOverride.From<RouletteItem>(new ProbabilitySwitcher<RouletteItem>());
        }

        static SwitcherOverride<string> GetRouletteKnifeSwitcher()
        {
            return SwitcherOverride.From<string>(new RandomSwitcher<string>());
        }

        /// <summary>
        /// Like the other repo factories, it builds its definition from the named raw config node,
        /// so it is valid only after the config has loaded.
        /// </summary>
        static Roulette GetRoulette(IConfig config)
        {
            var node = config.GetRawNode(Defines.Config.Roulette);
            var def = new RouletteDef(node);
            return new Roulette(def);
        }
    }
}
