/*
 * Runs a scripted tutorial on top of the normal game scene. A table of named states, each with an
 * action and a minimum lifetime, is stepped through by Enter, which holds a newly requested state
 * back until the current one's lifetime has passed. Input changes and throw outcomes choose the
 * states, and m_remainingNoLoseFlips counts down four successful flips. While it is above zero, a
 * finished game restarts after a second instead of showing results. Reaching zero chains the
 * closing states into FinalState, which completes m_tutorialCompleter so that ShowGameResults can
 * hide the game and open the main menu.
 */
using System;
using System.Collections.Generic;
using Assets.game.logic.analytics;
using Assets.game.logic.dailyBonus;
using Assets.game.logic.playground;
using Assets.game.logic.tutorial;
using Assets.game.views.gameTutorial;
using DraneTro.Async;
using DraneTro.Logging;
using DraneTro.Localization;
using DraneTro.Storage;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.game
{
    internal class TutorialGameScene : GameScene
    {
        private static readonly ILog m_log = LogManager.GetLogger("Tutorial");

        private readonly GameTutorialModel m_tutorialModel;
        private readonly GameTutorialView m_tutorialView;
        private readonly Tutorial m_tutorial = Locator.Resolve<Tutorial>();
        private readonly DailyBonus m_dailyBonus = Locator.Resolve<DailyBonus>();
        /// <summary>
        /// Successful flips still needed. The value 4 means no flip has succeeded yet, and the
        /// input and failure handlers test for exactly that value.
        /// </summary>
        private int m_remainingNoLoseFlips = 4;
        /// <summary>
        /// Pending timer that will enter the next state. Enter disposes it, so only the most
        /// recently requested state runs.
        /// </summary>
        private DraneTro.Async.Timer m_transition;
        /// <summary>
        /// Delayed game restart, scheduled while flips remain.
        /// </summary>
        private DraneTro.Async.Timer m_restart;
        /// <summary>
        /// Unscaled time before which a newly requested state must wait. It is set each time a
        /// state is entered.
        /// </summary>
        private float m_exitTime;
        /// <summary>
        /// Set by FinalState, after which Enter does nothing.
        /// </summary>
        private bool m_tutorialCompleted;
        /// <summary>
        /// Completed in FinalState. ShowGameResults chains the exit to the main menu onto its
        /// future.
        /// </summary>
        private Completer m_tutorialCompleter = new Completer();

        /// <summary>
        /// Table entry. Lifetime is how many seconds the state holds before the next entered state
        /// may run.
        /// </summary>
        private class State
        {
            public float lifetime;
            public Action action;
        }

        private const string PRESS_AND_HOLD = "press and hold";
        private const string RELEASE_TO_FLIP = "release to flip";
        private const string MORE_COMPRESSED = "more compressed";
        private const string GOLD_FOR_FLIP = "gold for flips";
        private const string BRILLIANT = "brilliat";
        private const string TRY_YOURSELF = "try yourself";
        private const string CONGRATULATION = "confgradulations";
        private const string NOW_TRY_YOUR_BEST = "now try your best";
        private const string FINAL = "final";

        /// <summary>
        /// Maps the name constants to their states. The strings serve only as lookup keys for
        /// Enter.
        /// </summary>
        private readonly Dictionary<string, State> m_states;

        public TutorialGameScene()
        {
            m_tutorialModel = new GameTutorialModel();
            m_tutorialView = UIViews.Resolve<GameTutorialView, IGameTutorialModel>( Defines.UI.GameTutorial, m_tutorialModel );
            m_tutorialView.Show();

            m_input.stateChanged += OnInputStateChanged;

            // A lifetime of 0 lets the following state start at once. For example, MORE_COMPRESSED
            // holds for 2 seconds before the PRESS_AND_HOLD it chains to appears.
            m_states = new Dictionary<string, State>
                       {
                           {PRESS_AND_HOLD, new State {action = PressAndHoldState, lifetime = .0f}},
                           {RELEASE_TO_FLIP, new State {action = ReleaseToFlipState, lifetime = .5f}},
                           {MORE_COMPRESSED, new State {action = MoreCompressedState, lifetime = 2f}},
                           {GOLD_FOR_FLIP, new State {action = GoldForFlipState, lifetime = 2f}},
                           {BRILLIANT, new State {action = BrilliantState, lifetime = 2f}},
                           {TRY_YOURSELF, new State {action = TryYourselfState, lifetime = 2.4f}},
                           {CONGRATULATION, new State {action = CongratulationState, lifetime = 1.6f}},
                           {NOW_TRY_YOUR_BEST, new State {action = NowTryYourBestState, lifetime = 1.6f}},
                           {FINAL, new State {action = FinalState, lifetime = .0f}}
                       };

            Enter(PRESS_AND_HOLD);
            
            m_analytics.GameTutorialStarted();
        }

        protected override void OnDrop()
        {
            base.OnDrop();

            m_input.stateChanged -= OnInputStateChanged;

            if (m_transition != null) m_transition.Dispose();
            if (m_restart != null) m_restart.Dispose();

            m_tutorialView.HideAndDrop();
        }

        protected override void OnPause()
        {
            base.OnPause();

            m_tutorialView.Hide();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The hint is restored only while the game tutorial is not marked completed.
            // RenderText localizes the stored key again.
            if (!m_tutorial.Get(Defines.Tutorial.Game).completed)
            {
                m_tutorialView.Show();
                RenderText();
            }
        }

        protected override void ShowGameUI()
        {
            // The normal game UI stays hidden until all four tutorial flips have succeeded.
            if (m_remainingNoLoseFlips > 0)
            {
                return;
            }

            base.ShowGameUI();
        }

        protected override Future ShowGameResults()
        {
            // While flips remain, a finished game is not scored: the game restarts after
            // GAME_RESTART_TIME and an already finished future is returned.
            if (m_remainingNoLoseFlips > 0)
            {
                m_restart = DraneTro.Async.Timer.Delayed( GAME_RESTART_TIME, () => m_game.Restart() );

                return Future.Value();
            }

            // After the last flip, results wait for FinalState, then hide the game view, pause for
            // 0.2 seconds and open the main menu.
            return m_tutorialCompleter.future.Then( () => m_gameView.Hide() ).
                Then( () => Future.Delayed( 0.2f ) ).
                Then( () => router.OpenMainMenu() );
        }

        private void OnInputStateChanged( InputModuleState state )
        {
            // Input changes drive states only before the first successful flip.
            if (m_remainingNoLoseFlips == 4)
            {
                if (state == InputModuleState.Accelerating)
                {
                    // Skipping the wait shows the release hint as soon as acceleration starts.
                    Enter( RELEASE_TO_FLIP, true );
                }
                else if (state == InputModuleState.WaitingForTouch && m_game.knife.state == Knife.State.BornStatic)
                {
                    // Going back to WaitingForTouch while the knife is still BornStatic shows the
                    // press hint again.
                    Enter( PRESS_AND_HOLD );
                }
            }
        }

        protected override void OnKnifeThrowSuccess(ThrowInfo info)
        {
            base.OnKnifeThrowSuccess( info );

            if (m_remainingNoLoseFlips > 0)
            {
                m_remainingNoLoseFlips--;
                m_log.DebugFormat("Success flip: left {0} flips", m_remainingNoLoseFlips);

                // The counter tracks the last three flips. Remaining 2 gives num 1 of 3, and
                // remaining 1 gives num 2 of 3. At 3 and 0 the counter is cleared.
                if (2 >= m_remainingNoLoseFlips && m_remainingNoLoseFlips > 0)
                {
                    m_tutorialModel.SetCounter( Localization.Localize("TUTORIAL_FLIPS_COUNTER", "num", 3 - m_remainingNoLoseFlips, "total", 3) );
                }
                else
                {
                    m_tutorialModel.SetCounter( string.Empty );
                }

                // The first success (4 to 3) starts the gold, brilliant and try-yourself chain.
                // The last success (1 to 0) starts the closing chain.
                if (m_remainingNoLoseFlips == 3)
                {
                    Enter( GOLD_FOR_FLIP );
                }
                else if (m_remainingNoLoseFlips == 0)
                {
                    Enter( CONGRATULATION );
                }
            }
        }

        protected override void OnKnifeThrowFail(float deltaAngle)
        {
            base.OnKnifeThrowFail( deltaAngle );

            // A failure before any success shows the hint to compress more.
            if (m_remainingNoLoseFlips == 4)
            {
                Enter( MORE_COMPRESSED );
            }
        }

        private void PressAndHoldState()
        {
            SetText( "TUTORIAL_GAME_PRESSANDHOLD" );

            m_tutorialView.EnterPressAndHoldState();
        }

        private void ReleaseToFlipState()
        {
            SetText( "TUTORIAL_GAME_RELEASETOFLIP" );

            m_tutorialView.EnterReleaseToFlipState();
        }

        private void MoreCompressedState()
        {
            SetText( "TUTORIAL_GAME_MORECOMPRESSED" );

            m_tutorialView.EnterMoreCompressedState();

            // The queued PRESS_AND_HOLD waits out this state's 2-second lifetime, because
            // m_exitTime was set before this action ran.
            Enter( PRESS_AND_HOLD );
        }

        private void GoldForFlipState()
        {
            SetText( "TUTORIAL_GAME_GOLDFORFLIP" );

            m_tutorialView.EnterGoldForFlipState();

            // Each step of this chain runs 2 seconds after the previous one, following the table's
            // lifetimes.
            Enter( BRILLIANT );
        }

        private void BrilliantState()
        {
            m_tutorialView.DisableFinger();
            
            m_gameView.OnCustomText( Localization.Localize( "TUTORIAL_BRILLIANT" ) );

            Enter( TRY_YOURSELF );
        }

        private void TryYourselfState()
        {
            m_gameView.OnCustomText( Localization.Localize( "TUTORIAL_TRYYOURSELF" ) );

            // This state only follows the first success, so remaining is 3 here and the counter
            // reads 0 of 3.
            m_tutorialModel.SetCounter( Localization.Localize( "TUTORIAL_FLIPS_COUNTER", "num", 3 - m_remainingNoLoseFlips, "total", 3 ) );
        }

        private void CongratulationState()
        {
            m_gameView.OnCustomText( Localization.Localize( "TUTORIAL_CONGRATULATIONS" ) );

            Enter( NOW_TRY_YOUR_BEST );
        }

        private void NowTryYourBestState()
        {
            m_gameView.OnCustomText( Localization.Localize( "TUTORIAL_NOWTRYOURBEST" ) );

            Enter( FINAL );
        }

        private void FinalState()
        {
            m_tutorialView.Hide();

            // Completing the future lets ShowGameResults proceed. The flag then blocks any further
            // Enter call.
            m_tutorialCompleter.Complete();
            m_tutorialCompleted = true;

            m_tutorial.Get( Defines.Tutorial.Game ).Complete();

            m_dailyBonus.GrantFirst();
            
            m_analytics.GameTutorialCompleted();
        }

        /// <summary>
        /// Holds the unlocalized key so that OnResume can render it again.
        /// </summary>
        private string m_text;

        private void SetText(string text)
        {
            m_text = text;
            RenderText();
        }

        private void RenderText()
        {
            m_tutorialModel.SetText( m_text );
        }

        /// <summary>
        /// Schedules a state's action. It runs on the next timer run if the previous state's
        /// lifetime has elapsed or skipAnimations is set, and otherwise after the remaining time.
        /// Example: entering a 2-second state at t=10 sets m_exitTime to 12, so a state requested
        /// at t=11 runs at t=12.
        /// </summary>
        private void Enter(String stateName, bool skipAnimations = false)
        {
            if (m_tutorialCompleted)
            {
                return;
            }
            
            if (m_transition != null)
            {
                // Cancels a state that has not run yet, so the newer request replaces it.
                m_transition.Dispose();
            }
            
            Action enter = () =>
                           {
                               m_log.DebugFormat("Enter <{0}> state", stateName);

                               State state = m_states[stateName];
                               // The exit time is set before the action runs, so states chained
                               // from inside the action wait out this state's lifetime.
                               m_exitTime = Time.unscaledTime + state.lifetime;
                               state.action();
                           };

            float remainsTime = m_exitTime - Time.unscaledTime;
            if (remainsTime <= .0f || skipAnimations)
            {
                m_transition = DraneTro.Async.Timer.Run( enter );
            }
            else
            {
                m_transition = DraneTro.Async.Timer.Delayed( remainsTime, enter );
            }
        }

        /// <summary>
        /// Seconds before a finished tutorial game restarts.
        /// </summary>
        private const float GAME_RESTART_TIME = 1f;
    }
}
