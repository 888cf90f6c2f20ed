/*
 * Teaches the knife speed modes one at a time. For each mode returned by GetTutorialModes, the
 * speed tutorial view shows that mode and gameplay input is held back. Choosing that mode hides
 * the view so the game can be played. When a game ends before the last mode, results are skipped
 * and the game restarts into the next mode. After the last mode, the tutorial is marked complete
 * and the normal results flow runs. m_currentModeNum is the one-based index of the current mode,
 * and 0 means no tutorial is active.
 */
using System;
using System.Linq;
using Assets.game.logic.analytics;
using Assets.game.logic.dailyBonus;
using Assets.game.logic.playground;
using Assets.game.logic.tutorial;
using Assets.game.model.knife;
using Assets.game.views.gameSpeedTutorial;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Logging;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.game
{
    internal partial class TutorialSpeedGameScene : GameScene
    {
        private static readonly ILog m_log = LogManager.GetLogger("Tutorial");

        private readonly GameSpeedTutorialModel m_tutorialModel;
        private readonly GameSpeedTutorialView m_tutorialView;
        private readonly Tutorial m_tutorial = Locator.Resolve<Tutorial>();

        public TutorialSpeedGameScene()
        {
            // With fewer than two modes nothing is set up. The view stays null and
            // m_currentModeNum stays 0, so every override falls back to base behaviour.
            if (m_game.knifeDef.modes.Length < 2)
            {
                return;
            }
            
            m_tutorialModes = GetTutorialModes();

            m_tutorialModel = new GameSpeedTutorialModel();
            m_tutorialView = UIViews.Resolve<GameSpeedTutorialView, IGameSpeedTutorialModel>( Defines.UI.GameSpeedTutorial, m_tutorialModel );

            m_analytics.KnifeSpeedTutorialStarted();
            
            ShowNextSpeedTutorial();
        }

        protected override void OnDrop()
        {
            base.OnDrop();

            // The view checks cover the case where the constructor returned early.
            if (m_tutorialView) m_tutorialView.HideAndDrop();
            if (m_restart != null) m_restart.Dispose();
        }

        protected override void OnPause()
        {
            base.OnPause();

            if (m_tutorialView)
            {
                m_tutorialView.Hide();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (m_tutorialView && m_tutorialShown)
            {
                m_tutorialView.Show();
            }
        }

        protected override void UpdateInput()
        {
            // Gameplay input is blocked while a tutorial step is on screen.
            if (m_tutorialShown)
            {
                return;
            }

            base.UpdateInput();
        }

        protected override void ChangeSpeed(KnifeMode selectedMode)
        {
            // Modes the knife lacks are ignored completely, without calling base.
            if (!m_game.knife.def.modes.Contains( selectedMode ))
            {
                return;
            }

            if (m_currentModeNum != 0)
            {
                // The index is one less because m_currentModeNum counts from 1.
                KnifeMode tutorialMode = m_tutorialModes[m_currentModeNum - 1];
                if (selectedMode == tutorialMode)
                {
                    HideTutorial();
                }
            }

            base.ChangeSpeed( selectedMode );
        }

        protected override Future ShowGameResults()
        {
            if (m_currentModeNum != 0)
            {
                // Example with two modes: a game ending during mode 1 restarts into mode 2, and a
                // game ending during mode 2 completes the tutorial.
                if (m_currentModeNum < m_tutorialModes.Length)
                {
                    m_gameView.Hide();
                    
                    m_restart = DraneTro.Async.Timer.Delayed( GAME_RESTART_TIME, () =>
                                                                       {
                                                                           ShowNextSpeedTutorial();
                                                                           m_gameView.Show();
                                                                           m_game.Restart();
                                                                       } );

                    return Future.Value();
                }

                m_tutorial.Get( Defines.Tutorial.GameSpeed ).Complete();
                // Resetting to 0 makes later games behave as ordinary ones.
                m_currentModeNum = 0;
                m_analytics.KnifeSpeedTutorialCompleted();
            }

            return base.ShowGameResults();
        }

        private void HideTutorial()
        {
            m_tutorialView.Hide();
            
            m_tutorialShown = false;
        }

        private void ShowNextSpeedTutorial()
        {
            // These guards show each mode once and never let two steps overlap.
            if (m_currentModeNum == m_tutorialModes.Length)
            {
                throw new InvalidOperationException( "All tutorials completed" );
            }
            
            if (m_tutorialShown)
            {
                throw new InvalidOperationException( "Already shown" );
            }
            
            m_gameView.SetSpeedsOpened(true);
            
            m_currentModeNum++;
            
            m_tutorialView.SetSpeed((int)m_tutorialModes[m_currentModeNum - 1]);
            m_tutorialView.Show();

            m_tutorialShown = true;
        }

        private KnifeMode[] m_tutorialModes;
        /// <summary>
        /// One-based number of the mode being taught. It is 0 before the start and after
        /// completion.
        /// </summary>
        private int m_currentModeNum;
        private bool m_tutorialShown;
        private DraneTro.Async.Timer m_restart;

        private const float GAME_RESTART_TIME =  1f;
    }
}
