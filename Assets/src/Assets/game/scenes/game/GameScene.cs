/*
 * Runs one knife-flip round: it builds the Game simulation from config, wraps its knife state,
 * mode and score in atoms, and binds those atoms into the background, game, result and knife
 * views. Each frame Update turns input into a throw (only while this scene is the active one), and
 * FixedUpdate steps the physics. Game and knife events then drive views, sounds, quest counters
 * and account rewards. A failed throw starts ShowGameResults, which chains a delay, an ads
 * refresh, quest completion, an optional interstitial and the result view. The handlers share
 * m_isPlaying, m_isResults, the flip counter and the fly-loop player, and OnDrop undoes the
 * constructor's subscriptions.
 */
using System;
using System.Linq;
using DraneTro.resources;
using DraneTro.Storage;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Config;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

using OEPFramework;

using Assets.game.logic.playground;
using Assets.game.logic.ads;
using Assets.game.logic.quests;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.logic.knivesRepo;
using Assets.game.logic.levelsRepo;
using Assets.game.model.knife;
using Assets.game.model.level;
using Assets.game.scenes.commands;
using Assets.game.scenes.helpers;
using Assets.game.scenes.game.inputModules;
using Assets.game.views.background;
using Assets.game.views.game;
using Assets.game.views.gameResult;

using Defines;

namespace Assets.game.scenes.game
{
    class GameScene : AppSceneBase
    {
        #region Factories

        /// <summary>
        /// Its concrete type comes from the "knife_flip_mode" setting. Its force01 atom feeds both
        /// the knife compression and the force bar in the game view.
        /// </summary>
        protected readonly IInputModule m_input;
        /// <summary>
        /// Built from the Knives and Settings config nodes. The atoms below read knife state, mode,
        /// definition and score from it.
        /// </summary>
        protected readonly Game m_game;
        protected readonly BackgroundView m_backgroundView;
        protected readonly GameResultView m_resultView;
        protected readonly KnifeView m_knifeView;
        protected readonly GameView m_gameView;

        #endregion
       
        #region Resolved

        /// <summary>
        /// Field initializers run before the constructor body, so these services are already
        /// resolved when the constructor uses them.
        /// </summary>
        protected readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
        protected readonly KnivesRepo m_knivesRepo = Locator.Resolve<KnivesRepo>();
        protected readonly LevelsRepo m_levelsRepo = Locator.Resolve<LevelsRepo>();
        protected readonly IAccount m_account = Locator.Resolve<IAccount>();
        protected readonly IConfig m_config = Locator.Resolve<IConfig>();
        protected readonly Ads m_ads = Locator.Resolve<Ads>();
        protected readonly IStorage m_storage = Locator.Resolve<IStorage>();
        protected readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();
        protected readonly DraneTro.Quests.QuestSystem m_questSystem = Locator.Resolve<DraneTro.Quests.QuestSystem>();
        protected readonly Quests m_quests = Locator.Resolve<Quests>();

        /// <summary>
        /// Supplies the quest title, text, progress and close state for the result view.
        /// </summary>
        protected readonly QuestHelper m_questHelper = new QuestHelper();
        /// <summary>
        /// Preference order for the starting speed: the constructor picks the first entry the
        /// active knife supports. For example, a knife with modes {Fast, Slow} starts in Slow,
        /// because Medium is absent and Slow is next.
        /// </summary>
        protected KnifeMode[] m_modeOrder = new KnifeMode[]
        {
            KnifeMode.Medium,
            KnifeMode.Slow,
            KnifeMode.Fast,
            KnifeMode.VeryFast
        };
        #endregion

        #region Settings

        /// <summary>
        /// Settings config node, read for force limits, flip mode, reference height and the
        /// so-close angle.
        /// </summary>
        private readonly OEPFramework.RawNode m_settings;

        #endregion

        #region Atoms

        private readonly KnifeStateAtom m_knifeState;
        private readonly KnifeModeAtom m_knifeMode;
        private readonly ScoreAtom m_score;
        /// <summary>
        /// Base gold for the next rewarded ad, refreshed each time ShowGameResults runs.
        /// </summary>
        private readonly Atom<int> m_adsRewardBase;
        /// <summary>
        /// Null when the knife has no skillAdsMultiplier; otherwise floor(base * multiplier). For
        /// example, base 50 with multiplier 1.5 gives 75.
        /// </summary>
        private readonly IAtom<int?> m_adsRewardSkill;
        /// <summary>
        /// Total ad reward, base plus skill bonus or 0. With the numbers above it is 50 + 75 = 125.
        /// It is shown on the result screen and passed to ShowGameRewarded.
        /// </summary>
        private readonly IAtom<int> m_adsReward;
        /// <summary>
        /// Bound directly as the result view's isAdsAvailable, so setting it false disables the ad
        /// button.
        /// </summary>
        private readonly Atom<bool> m_gameRewardedAdAvailable;
        private readonly Atom<bool> m_rouletteRewardedAvailable;

        #endregion

        #region State

        /// <summary>
        /// Set on throwing and cleared on a failed throw. The background reactions in
        /// OnKnifeFlying, OnKnifeFree and OnKnifeFreeze run only while it is true.
        /// </summary>
        protected bool m_isPlaying;
        /// <summary>
        /// True from the moment results start until the next knife reset. OnPause and OnResume use
        /// it to pick between the result view and the game view.
        /// </summary>
        protected bool m_isResults;

        #endregion

        #region Sounds

        // play instance of knife flies loop
        private AudioPlayer m_knifeFlyAudio;
        /// <summary>
        /// Zeroed in BeforeThrow and bumped on each onFlip. Passed to the flip and perfect-flip
        /// messages.
        /// </summary>
        private int m_flipCountAfterLastThrow;
        /// <summary>
        /// Snapshots of the active knife and level. OnResume compares them to decide whether to
        /// leave for the playground.
        /// </summary>
        private PropertyTracker<string> m_knifeTracker;
        private PropertyTracker<string> m_levelTracker;

        #endregion

        public GameScene()
        {
            // Must be read before CreateInputModule, which reads its force and flip settings from
            // m_settings.
            m_settings = m_config.GetRawNode(Defines.Config.Settings);
            m_game = new Game(m_config.GetRawNode(Defines.Config.Knives), m_settings);
            m_input = this.CreateInputModule();
            m_knifeState = new KnifeStateAtom(m_game.knife);
            m_knifeMode = new KnifeModeAtom(m_game);
            m_score = new ScoreAtom(m_game);
            m_gameRewardedAdAvailable = Atom.Value(false);
            m_rouletteRewardedAvailable = Atom.Value(false);

            m_adsRewardBase = Atom.Value(0);
            // Recomputed from the current knifeDef, so a knife without a multiplier yields null
            // rather than 0.
            m_adsRewardSkill = Atom.Func<int?>(() =>
            {
                if (m_game.knifeDef.skillAdsMultiplier.HasValue)
                {
                    return Mathf.FloorToInt(m_adsRewardBase.value * m_game.knifeDef.skillAdsMultiplier.Value);
                }
                else
                {
                    return null;
                }
            });

            m_adsReward = Atom.Func(() => m_adsRewardBase.value + (m_adsRewardSkill.value ?? 0));

            m_knifeTracker = new PropertyTracker<string>(() => m_account.activeKnife.value);
            m_levelTracker = new PropertyTracker<string>(() => m_account.activeLevel.value);

            // init knife settings
            string knifeId = m_account.activeKnife.value;
            KnifeDef knifeDef = m_knivesRepo.GetKnife(knifeId);
            // Enumerable.First throws if the knife supports none of the four listed modes.
            KnifeMode mode = m_modeOrder.First(m => knifeDef.modes.Contains(m));

            // Knife and mode must be set before Restart below and before the input module is given
            // the mode.
            m_game.SetKnifeMode(knifeId, mode);

            // init level settings
            string levelId = m_account.activeLevel.value;
            LevelDef levelDef = m_levelsRepo.GetLevel(levelId);

            // Handlers are attached before m_game.Restart, so any events it raises reach them.
            this.RegisterGameCallbacks();

            // add background view
            IBackgroundModel backgroundViewModel = this.CreateBackgroundModel();
            m_backgroundView = UIViews.Resolve<BackgroundView, IBackgroundModel>(levelDef.prefab, backgroundViewModel);
            m_backgroundView.Show();

            // add game view
            IGameModel gameModel = this.CreateGameModel();
            m_gameView = UIViews.Resolve<GameView, IGameModel>(UI.Game, gameModel);

            // add game result view
            IGameResultModel gameResultModel = this.CreateGameResultModel();
            m_resultView = UIViews.Resolve<GameResultView, IGameResultModel>(UI.GameResult, gameResultModel);

            // add knife view & set it's parent to background view knife parent
            IKnifeModel knifeModel = this.CreateKnifeModel();
            // The knife view is parented under the background's knifeParent, which is why the
            // background view is created first.
            m_knifeView = UIViews.Resolve<KnifeView, IKnifeModel>(knifeDef.prefab, knifeModel, m_backgroundView.knifeParent.GetComponent<RectTransform>());
            m_knifeView.Show();

            // give knife RectTransform to background view for sync
            m_backgroundView.knifeRect = m_knifeView.rectTransform;
            // Hands the knife model the components of the knife view's GameObject.
            m_game.knife.SetCC(new CachedComponents(m_knifeView.gameObject));

            // The knife view draws its trail with the background's trail object and angle limits.
            // OnDrop clears this link before dropping the views.
            m_knifeView.customTrail = m_backgroundView.trail;
            m_knifeView.customTrailMinAngle = m_backgroundView.trailMinAngle;
            m_knifeView.customTrailMaxAngle = m_backgroundView.trailMaxAngle;

            this.LoopOn(Loops.UPDATE, Update);
            this.LoopOn(Loops.FIXED_UPDATE, FixedUpdate);

            m_game.Restart();
            m_gameView.Show();
            // The speed buttons open only when the knife has more than one mode.
            bool speedsOpened = m_game.knifeDef.modes.Length > 1;
            m_gameView.SetSpeedsOpened(speedsOpened);
            m_input.SetKnifeMode(m_game.knifeMode);
            m_input.Activate();

            m_backgroundView.m_knifeMask.gameObject.SetActive(false);
            m_backgroundView.m_knifeMask.gameObject.SetActive(true);

            m_quests.OnGameStart();
            m_ads.CheckBanner();
        }

        #region AppSceneBase implementation

        /// <summary>
        /// HUD overrides for this scene: back button and tickets hidden, gold shown.
        /// </summary>
        protected override bool? backButtonVisible => false;

        protected override bool? ticketsVisible => false;

        protected override bool? goldVisible => true;

        /// <summary>
        /// Tear-down order: quest handler removed, storage saved, and Time.timeScale (a global
        /// Unity value) reset to 1 before the views are dropped. Game callbacks are unregistered so
        /// the Game no longer calls into this dropped scene.
        /// </summary>
        protected override void OnDrop()
        {
            base.OnDrop();

            if (m_quests.currentQuest != null)
            {
                m_quests.currentQuest.questUnlocked -= OnCurrentQuestUnlocked;
            }
            
            m_storage.Save();

            Time.timeScale = 1f;
            this.UnregisterGameCallbacks();

            m_knifeView.customTrail = null;

            m_knifeView.HideAndDrop();
            m_gameView.HideAndDrop();
            m_backgroundView.HideAndDropImmediate();
            m_resultView.HideAndDrop();

            m_quests.OnGameEnd();
        }

        /// <summary>
        /// Hides whichever of the two screens is current, as chosen by m_isResults.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();

            if (m_isResults)
            {
                m_resultView.Hide();
            }
            else
            {
                m_gameView.Hide();
            }
        }

        /// <summary>
        /// Shows the screen that OnPause hid and rechecks the banner.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (m_isResults)
            {
                m_resultView.Show();
            }
            else
            {
                m_gameView.Show();
            }

            m_ads.CheckBanner();

            // If the active knife or level changed while another scene was on top, the round is
            // left for the playground rather than continued.
            if (m_knifeTracker.Changed() || m_levelTracker.Changed())
            {
                router.OpenPlayground();
            }
        }

        /// <summary>
        /// Intentionally empty; the back button is also hidden by backButtonVisible.
        /// </summary>
        protected override void OnBack()
        {
        }

        #endregion

        #region Setup

        /// <summary>
        /// Must stay in step with UnregisterGameCallbacks, which removes exactly these six
        /// handlers.
        /// </summary>
        private void RegisterGameCallbacks()
        {
            m_game.knife.onReset += OnKnifeReset;
            m_game.knife.stateChanged += OnKnifeStateChanged;
            m_game.knife.throwing += OnKnifeThrowing;
            m_game.onThrowSuccess += OnKnifeThrowSuccess;
            m_game.knife.throwFail += OnKnifeThrowFail;
            m_game.knife.onFlip += OnFlipInAir;
        }

        private void UnregisterGameCallbacks()
        {
            m_game.knife.onReset -= OnKnifeReset;
            m_game.knife.stateChanged -= OnKnifeStateChanged;
            m_game.knife.throwing -= OnKnifeThrowing;
            m_game.onThrowSuccess -= OnKnifeThrowSuccess;
            m_game.knife.throwFail -= OnKnifeThrowFail;
            m_game.knife.onFlip -= OnFlipInAir;
        }

        /// <summary>
        /// "tap" selects the standalone module with its scriptable settings. Any other value,
        /// including a missing key (empty default), selects the mobile module, which uses reference
        /// height and multiplier. Missing float keys default to 0.
        /// </summary>
        private IInputModule CreateInputModule()
        {
            float minForce = m_settings.GetFloat("knife_min_force", 0f);
            float maxForce = m_settings.GetFloat("knife_max_force", 0f);

            string flipMode = m_settings.GetString("knife_flip_mode", String.Empty);
            if (flipMode == "tap")
            {
                StandaloneInputModuleSettings settings = Locator.Resolve<IConfig>().GetScriptableObject<StandaloneInputModuleSettings>(Defines.Config.StandaloneInputSettings);
                return new StandaloneInputModule(minForce, maxForce, settings);
            }
            else
            {
                float referenceHeight = m_settings.GetFloat("reference_height", 0f);
                float multiplier = m_settings.GetFloat("height_multiplier", 0f);
                return new MobileInputModule(referenceHeight, multiplier, minForce, maxForce);
            }
        }

        /// <summary>
        /// Shadow is always on. Ground is visible only while the knife is Freeze or Flying.
        /// </summary>
        private IBackgroundModel CreateBackgroundModel()
        {
            BackgroundModel result = new BackgroundModel();

            result.isShadowVisible = Atom.Value(true);
            result.isGroundVisible = Atom.Func(() =>
            {
                Knife.State state = m_knifeState.value;
                return state == Knife.State.Freeze || state == Knife.State.Flying;
            });

            return result;
        }

        /// <summary>
        /// Maps the simulation's Knife.State to the view's KnifeState. BornStatic shows as Freeze,
        /// and an unknown state logs an error and also falls back to Freeze.
        /// </summary>
        private IKnifeModel CreateKnifeModel()
        {
            KnifeModel result = new KnifeModel();

            result.compression = Atom.Func(() => m_input.force01.value);
            result.scale = Atom.Func(() => m_game.knifeDef.scale);
            result.state = Atom.Func(() =>
            {
                switch (m_knifeState.value)
                {
                    case Knife.State.BornStatic:
                    case Knife.State.Freeze:
                        return KnifeState.Freeze;
                    case Knife.State.Flying:
                        return KnifeState.Flying;
                    case Knife.State.Falling:
                        return KnifeState.Falling;
                    case Knife.State.Free:
                        return KnifeState.Free;
                    default:
                        Debug.LogError("Unknown Knife.State " + m_knifeState.value);
                        return KnifeState.Freeze;
                }
            });

            return result;
        }

        private IGameModel CreateGameModel()
        {
            GameModel result = new GameModel();

            // A speed model is built for every known mode, not just the ones this knife has. The
            // buttons for modes the knife lacks show as locked.
            result.speeds = KnifeUtils.AllKnifeModes.Select(mode => CreateSpeedModel(mode)).ToArray();
            // Score text and the force bar are live atoms over the same sources the knife and
            // result models use.
            result.score = Atom.Func(() => m_score.value.ToString());
            // Speed can be changed only while the knife rests in Freeze.
            result.canChangeSpeed = Atom.Func(() => m_knifeState.value == Knife.State.Freeze);
            result.skillIcon = Atom.Func(() => m_game.knifeDef.skillIcon != null ? m_resources.LoadSprite(m_game.knifeDef.skillIcon) : null);
            result.force = Atom.Func(() => m_input.force01.value);
            result.onSettingsClick = () => router.OpenSettings();
            // Shows the current knife's localized skill tooltip in an alert.
            result.onSkillClick = () =>
            {
                string title = "SKILL_POPUP_TITLE".Localize();
                string ok = "SKILL_POPUP_OK".Localize();
                string message = m_game.knifeDef.skillTooltip.Localize();
                router.Alert(title, message, true, ok, null);
            };

            return result;
        }

        /// <summary>
        /// Enabled is read from the current knifeDef on each evaluation, so it follows knife
        /// changes. Active tracks the mode atom, so exactly the current mode's button is lit.
        /// </summary>
        private ISpeedModel CreateSpeedModel(KnifeMode knifeMode)
        {
            SpeedModel result = new SpeedModel();

            result.enabled = Atom.Func(() =>
            {
                return m_game.knifeDef.modes.Contains(knifeMode);
            });
            result.active = Atom.Func(() => m_knifeMode.value == knifeMode);
            result.onSpeedClick = () => this.ChangeSpeed(knifeMode);

            return result;
        }

        private IGameResultModel CreateGameResultModel()
        {
            GameResultModel result = new GameResultModel();

            // Roulette is offered if the account can spin or a roulette rewarded ad is ready.
            result.canSpinRoulette = Atom.Func(() => m_account.CanSpin() || m_rouletteRewardedAvailable.value);
            result.isAdsAvailable = m_gameRewardedAdAvailable;
            result.skillAdsIcon = Atom.Func(() => m_game.knifeDef.skillAdsIcon != null ? m_resources.LoadSprite(m_game.knifeDef.skillAdsIcon) : null);
            // Shows the larger of this round's score and the stored best. For example, score 12
            // and best 9 show "12".
            result.bestScore = Atom.Func(() => Convert.ToString(Mathf.Max(m_score.value, m_account.bestScore.value)));
            result.adsAward = Atom.Func(() => "ADS_AWARD_AMOUNT".Localize("num", m_adsReward.value));
            result.score = Atom.Func(() => m_score.value.ToString());
            result.questTitle = Atom.Func(() => m_questHelper.GetQuestLocalizedTitle());
            result.questText = Atom.Func(() => m_questHelper.GetQuestLocalizedDescription());
            result.questNumber = Atom.Func(() => m_questHelper.GetQuestLocalizedProgress());
            result.questProgress = Atom.Func(() => m_questHelper.GetQuestProgress01());
            result.questCanClose = Atom.Func(() => m_questHelper.CanClose());

            result.onCollectionClick = () => router.OpenCollection(1);
            result.onRouletteClick = () => router.OpenRoulette();
            result.onMenuClick = () => router.OpenMainMenu();
            // Restarting the game is the only way Play leaves the results; the reset handler then
            // hides the result view.
            result.onPlayClick = () => m_game.Restart();
            result.onAdsClick = () => this.ShowGameRewardedAd();

            // Skipping tries to buy completion of the current quest.
            result.onQuestSkip = () => new CompleteQuestCommand().SetTryBuyCompletion(true).Execute();

            return result;
        }

        #endregion

        /// <summary>
        /// An unsupported mode shows a toast. Picking the current mode does nothing, so no
        /// analytics event or quest reset happens. Otherwise it logs the change, updates both game
        /// and input, and resets single-speed flip-row quests.
        /// </summary>
        protected virtual void ChangeSpeed(KnifeMode knifeMode)
        {
            if (!m_game.knifeDef.modes.Contains(knifeMode))
            {
                Toast("TOAST_SPEED_UNAVAILABLE".Localize());
                return;
            }

            if (m_game.knifeMode == knifeMode)
            {
                return;
            }

            m_analytics.ChangeSpeed(knifeMode);

            m_game.SetKnifeMode(m_account.activeKnife.value, knifeMode);
            m_input.SetKnifeMode(knifeMode);

            m_questSystem.ResetQuests(DraneTro.Quests.QuestDefines.Tags.EndOfSingleSpeedFlipsRow);
        }

        /// <summary>
        /// Lets the game view react when the current quest becomes unlocked mid-round.
        /// </summary>
        protected virtual void OnCurrentQuestUnlocked(DraneTro.Quests.Quest quest)
        {
            m_gameView.OnQuestCompleted();
        }

        #region Mainloop

        /// <summary>
        /// Physics steps on the fixed timestep, separate from input polling in Update.
        /// </summary>
        private void FixedUpdate()
        {
            m_game.Update(Time.fixedDeltaTime);
        }

        private void Update()
        {
            this.UpdateInput();
        }

        protected virtual void UpdateInput()
        {
            // The round takes the pointer only while no other screen is over it.
            if (router.activeScene != this)
            {
                return;
            }

            m_input.Update();

            // BeforeThrow runs before Throw so the flip counter and messages are cleared before
            // the new throw produces flips.
            switch (m_input.state)
            {
                case InputModuleState.None:
                    break;

                case InputModuleState.Throw:
                    this.BeforeThrow();
                    m_game.Throw(m_input.force.value);
                    break;
            }
        }

        #endregion

        #region Input state changing

        /// <summary>
        /// Falling and BornStatic need no input or sound change here and fall to the default.
        /// </summary>
        private void OnKnifeStateChanged(Knife.State state)
        {
            switch (state)
            {
                case Knife.State.Flying:
                    this.OnKnifeFlying();
                    break;

                case Knife.State.Free:
                    this.OnKnifeFree();
                    break;

                case Knife.State.Freeze:
                    this.OnKnifeFreeze();
                    break;

                default:
                    // do nothing
                    // do not handle other states
                    break;
            }
        }

        #endregion

        #region Game logic

        #region Known family game events

        protected virtual void BeforeThrow()
        {
            m_flipCountAfterLastThrow = 0;
            m_gameView.ClearMessages();
        }

        protected virtual void OnKnifeThrowing()
        {
            m_isPlaying = true;
        }

        /// <summary>
        /// Starts a fresh round: clears results state, messages and background status, and notifies
        /// quests and ads before showing the game screen.
        /// </summary>
        protected virtual void OnKnifeReset()
        {
            m_isResults = false;
            m_gameView.ClearMessages();
            m_backgroundView.ClearStatus();

            m_quests.OnGameStart();
            m_ads.OnGameStarted();

            this.ShowGameUI();
        }

        protected virtual void ShowGameUI()
        {
            m_resultView.Hide();
            m_gameView.Show();

            // Calls ViewGameRewarded only when the game rewarded ad reports ready.
            if (m_ads.IsGameRewardedReady)
            {
                m_ads.ViewGameRewarded();
            }

            if (m_quests.currentQuest != null)
            {
                // Removing before adding keeps exactly one subscription across repeated resets.
                m_quests.currentQuest.questUnlocked -= OnCurrentQuestUnlocked;
                m_quests.currentQuest.questUnlocked += OnCurrentQuestUnlocked;
            }
        }

        protected virtual void OnKnifeFlying()
        {
            // we can not change speed while the knife is flying
            m_input.Deactivate();

            m_gameView.SetSpeedsOpened(false);

            if (m_isPlaying)
            {
                m_backgroundView.OnKnifeFlying();
            }

            // play fly loop matching the current speed
            int modeIndex = Array.IndexOf(KnifeUtils.AllKnifeModes, m_game.knifeMode);
            m_knifeFlyAudio = DraneTro.Audio.Audio.GetPlayer(Defines.Audio.KNIFE_FLY[modeIndex]);
            m_knifeFlyAudio.Play();

            // play throw sound
            DraneTro.Audio.Audio.GetPlayer(Defines.Audio.KNIFE_THROW).Play();
        }

        /// <summary>
        /// Stopping the fly loop relies on a Flying state having assigned m_knifeFlyAudio earlier.
        /// </summary>
        protected virtual void OnKnifeFree()
        {
            if (m_isPlaying)
            {
                m_backgroundView.OnKnifeFree(m_game.knife.lastCollisionPoint);
            }

            // stop knife fly sound
            m_knifeFlyAudio.Stop();

            // play a sound that the knife fell
            DraneTro.Audio.Audio.GetPlayer(Defines.Audio.KNIFE_GROUND_FAIL).Play();
        }

        protected virtual void OnKnifeFreeze()
        {
            // Re-enables the input that OnKnifeFlying turned off, so the next throw can be made.
            m_input.Activate();

            if (m_isPlaying)
            {
                m_backgroundView.OnKnifeFreeze(m_game.knife.lastCollisionPoint);
            }

            // stop knife fly sound
            m_knifeFlyAudio.Stop();

            // play a sound that the knife landed
            DraneTro.Audio.Audio.GetPlayer(Defines.Audio.KNIFE_GROUND_SUCCESS).Play();
        }

        protected virtual void OnFlipInAir()
        {
            m_flipCountAfterLastThrow++;
            m_gameView.OnFlip(m_flipCountAfterLastThrow);
        }

        /// <summary>
        /// The throw counts as "so close" when deltaAngle is below so_close_angle; for example, 6
        /// against a setting of 10 qualifies. Either way it counts a loss, resets end-of-game
        /// quests and ends the quest session. The quest handler is dropped until ShowGameUI adds it
        /// back on the next reset.
        /// </summary>
        protected virtual void OnKnifeThrowFail(float deltaAngle)
        {
            m_isPlaying = false;

            bool isSoClose = deltaAngle < m_settings.GetFloat("so_close_angle", 0f);

            if (isSoClose)
            {
                m_gameView.OnSoClose();
            }

            // When the throw is not so close, the filter array holds a single null entry.
            m_questSystem.IncrementProperty(DraneTro.Quests.QuestDefines.Properties.GameLosses, 1, new string[] { isSoClose ? DraneTro.Quests.QuestDefines.Filters.SoCloseFlip : null});

            m_questSystem.ResetQuests(DraneTro.Quests.QuestDefines.Tags.EndOfGame);
            m_quests.OnGameEnd();

            m_gameView.OnFailFlip();
            m_backgroundView.OnGrounded(false, false);

            if (m_quests.currentQuest != null)
            {
                m_quests.currentQuest.questUnlocked -= OnCurrentQuestUnlocked;
            }

            this.ShowGameResults();
        }

        /// <summary>
        /// A throw is perfect when perfectRow is at least 1. The filters pair the perfect tag (or
        /// null) with the tag for the current speed, and both the flip count and the score are
        /// credited under them.
        /// </summary>
        protected virtual void OnKnifeThrowSuccess(ThrowInfo info)
        {
            bool isPerfect = info.perfectRow >= 1;

            var filters = new string[]
            {
                isPerfect ? DraneTro.Quests.QuestDefines.Filters.PerfectFlip : null,
                m_game.knifeMode == KnifeMode.Slow ? DraneTro.Quests.QuestDefines.Filters.SlowSpeed :
                m_game.knifeMode == KnifeMode.Medium ? DraneTro.Quests.QuestDefines.Filters.NormalSpeed :
                m_game.knifeMode == KnifeMode.Fast ? DraneTro.Quests.QuestDefines.Filters.FastSpeed :
                m_game.knifeMode == KnifeMode.VeryFast ? DraneTro.Quests.QuestDefines.Filters.VeryFastSpeed : null
            };

            m_questSystem.IncrementProperty(DraneTro.Quests.QuestDefines.Properties.Flips, 1, filters);
            m_questSystem.IncrementProperty(DraneTro.Quests.QuestDefines.Properties.Score, info.score, filters);

            // Any non-perfect landing breaks a perfect-flip streak.
            if (!isPerfect)
            {
                m_questSystem.ResetQuests(DraneTro.Quests.QuestDefines.Tags.EndOfPerfectFlipsRow);
            }

            if (info.skill != 0)
            {
                m_gameView.OnSkillUsed();
            }

            // success
            if (isPerfect)
            {
                m_gameView.OnPerfectFlip(m_flipCountAfterLastThrow, info.perfectRow);

                DraneTro.Audio.Audio.GetPlayer(Defines.Audio.PERFECT_FLIP).Play();
            }
            else if (info.extraStep != -1)
            {
                m_gameView.OnScoreStep(info.extraStep);
            }
            else
            {
                m_gameView.OnSuccessFlip();
            }

            m_backgroundView.OnGrounded(true, isPerfect);

            // Flips, perfect and step gold form the shown award. Skill gold is animated from the
            // skill icon and added to the account total. For example, 3 + 2 + 0 shows 5, and with
            // skill gold 4 the account receives 9.
            int gold = info.flipsGold + info.perfectGold + info.extraStepGold;

            m_gameView.OnAward("GAME_AWARD".Localize("num", gold));

            if (info.skillGold > 0)
            {
                this.SimulateCurrency("gold", info.skillGold, m_gameView.skillWorldPosition);
            }

            m_account.GiveFlipReward(gold + info.skillGold, m_game.score);
        }

        /// <summary>
        /// m_isResults is set at once, so a pause during the one-second delay already treats the
        /// round as showing results.
        /// </summary>
        protected virtual Future ShowGameResults()
        {
            m_isResults = true;

            return Future.Delayed(1f).Then(() =>
            {
                m_gameView.Hide();
                m_ads.CheckBanner();

                m_ads.OnGameDefeat();
                // Fixes the reward base here, so the ad atoms and the result text show this
                // round's reward.
                m_adsRewardBase.value = m_ads.GetNextGameRewardedAdsReward();
                m_gameRewardedAdAvailable.value = m_ads.IsGameRewardedReady;
                m_rouletteRewardedAvailable.value = m_ads.IsRouletteRewardedReady;
            })
            .Then(() =>
            {
                // The quest is completed only if it exists and is unlocked; otherwise the chain
                // continues with an already resolved future.
                if (m_quests.currentQuest == null || !m_quests.currentQuest.unlocked)
                {
                    return Future.Value();
                }

                return new CompleteQuestCommand().Execute();
            })
            .Then(() =>
            {
                // When an interstitial is ready, it is shown and logged before the result view
                // appears.
                if (!m_ads.IsGameInterstitialReady)
                {
                    return Future.Value();
                }

                return Future.Value()
                .Then(() => m_ads.ShowGameInterstitial())
                .Then(() => m_analytics.WatchInterstitialAd())
                .Then(() => m_resultView.Show());
            })
            .Then(() =>
            {
                return m_resultView.Show();
            });
        }

        #endregion

        #region Rewarded

        /// <summary>
        /// The total reward is captured and the button disabled before the ad starts. After the ad,
        /// base gold is animated, then after 0.2 s the skill bonus if the knife has a multiplier.
        /// Cancellation is caught and ignored, so a cancelled ad ends the chain without analytics.
        /// </summary>
        private void ShowGameRewardedAd()
        {
            int reward = m_adsReward.value;
            m_gameRewardedAdAvailable.value = false;

            Future.Value()
            .Then(() => m_ads.ShowGameRewarded(reward))
            .Then(() =>
            {
                this.SimulateCurrency("gold", m_adsRewardBase.value, m_resultView.adsPoint);
            })
            .Then(() => Future.Delayed(0.2f))
            .Then(() =>
            {
                int? skillAward = m_adsRewardSkill.value;
                if (skillAward.HasValue)
                {
                    m_resultView.OnSkillUsed();
                    this.SimulateCurrency("gold", skillAward.Value, m_resultView.skillAdsPoint);
                }
            })
            .Then(() => m_analytics.WatchGameRewardedAd(reward))
            .Catch<OperationCanceledException>(ex => { });
        }

        #endregion
    }
    #endregion

    #region Atoms

    /// <summary>
    /// Exposes game.knifeMode as an atom that subscribes to knifeModeChanged, so speed buttons and
    /// other dependents update when the mode changes.
    /// </summary>
    class KnifeModeAtom : EventAtomBase<KnifeMode>
    {
        public KnifeModeAtom(Game game)
            :
            base(
                    getValue: () => game.knifeMode,
                    subscribe: callback => game.knifeModeChanged += callback,
                    unsubscribe: callback => game.knifeModeChanged -= callback
                )
        {

        }
    }

    #endregion
}
