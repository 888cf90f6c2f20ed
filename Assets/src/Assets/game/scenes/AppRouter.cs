/*
 * Opens the app's screens through the shared Router base. Each one uses either PushScene or
 * SetScene with a factory lambda, so the router builds the scene object rather than the caller.
 * The lifecycle overrides link each new scene to the App before onSceneCreated subscribers see it.
 * Dialog-style screens return a Future that is completed by the callback passed as PushScene's
 * third argument. The scene instance is kept in a local so that closures can later route that
 * exact scene back.
 */
using System;
using DraneTro.Async;
using DraneTro.Unity;
using Assets.game.model.shared.award;
using Assets.game.scenes.alertBox;
using Assets.game.scenes.authors;
using Assets.game.scenes.collection;
using Assets.game.scenes.game;
using Assets.game.scenes.knifeDetails;
using Assets.game.scenes.main;
using Assets.game.scenes.questCompleted;
using Assets.game.scenes.questNext;
using Assets.game.scenes.rateUs;
using Assets.game.scenes.roulette;
using Assets.game.scenes.settings;
using Assets.game.scenes.starterpack;
using Assets.game.scenes.store;
using Assets.game.scenes.storeGrab;
using Assets.game.scenes.vkLeaderboard;
using Assets.game.scenes.vkPromo;

namespace Assets.game.scenes
{
    internal class AppRouter : Router<IAppScene>, IAppRouter
    {
        public event Action<IAppScene> onSceneCreated;
        public event Action<IAppScene> onSceneResumed;

        /// <summary>
        /// Shared App reference, handed to every scene this router creates in OnCreated.
        /// </summary>
        private readonly App m_app;

        public AppRouter(App app)
        {
            m_app = app;
        }

        /// <summary>
        /// This is exact Type equality, so only StoreScene itself matches and a type derived from
        /// it does not.
        /// </summary>
        public bool currentSceneIsStore => activeSceneType == typeof(StoreScene);

        protected override void OnCreated(IAppScene scene)
        {
            base.OnCreated(scene);
            // SetApp runs after the base hook and before the event, so handlers always receive a
            // scene that is already linked to the App.
            scene.SetApp(m_app);
            // The null check skips raising the event when nobody has subscribed.
            if (onSceneCreated != null)
            {
                onSceneCreated(scene);
            }
        }

        protected override void OnResumed(IAppScene scene)
        {
            base.OnResumed(scene);
            if (onSceneResumed != null)
            {
                onSceneResumed(scene);
            }
        }

        public void OpenAuthors()
        {
            PushScene(() =>
            {
                return new AuthorsScene();
            });
        }

        public void OpenCollection(int tab = 1)
        {
            PushScene(() =>
            {
                return new CollectionScene(tab);
            });
        }

        public void OpenMainMenu()
        {
            SetScene(() =>
            {
                return new MainMenuScene();
            });
        }

        public void OpenVKPromo()
        {
            PushScene(() =>
            {
                return new VKPromoScene();
            });
        }

        public void OpenLeaderboard()
        {
            PushScene(() =>
            {
                return new VKLeaderboardScene();
            });
        }

        public void OpenPlayground()
        {
            SetScene(() =>
            {
                // The tutorial flags are read inside the factory, when the router builds the
                // scene. Order matters: the basic game tutorial comes first, then the speed one.
                // For example, Game completed but GameSpeed not yields TutorialSpeedGameScene, and
                // both completed yields GameScene.
                var tutorial = Locator.Resolve<logic.tutorial.Tutorial>();
                if(!tutorial.Get(Defines.Tutorial.Game).completed)
                {
                    return new TutorialGameScene();
                }
                if(!tutorial.Get(Defines.Tutorial.GameSpeed).completed)
                {
                    return  new TutorialSpeedGameScene();
                }
                return new GameScene();
            });
        }

        public void OpenRoulette()
        {
            PushScene(() =>
            {
                return new RouletteScene();
            });
        }

        public void OpenSettings()
        {
            PushScene(() =>
            {
                return new SettingsScene();
            });
        }

        public void OpenStore()
        {
            PushScene(() =>
            {
                return new StoreScene();
            });
        }

        public void OpenStarterpack()
        {
            PushScene(() =>
            {
                return new StarterpackScene();
            }, false);
        }

        public void ShowKnifeDetails(KnifeDetailsProps props)
        {
            PushScene(() =>
            {
                return new KnifeDetailsScene(props);
            }, false);
        }

        public Future ShowQuestCompleted()
        {
            // The returned future finishes only when the router invokes the third PushScene
            // argument, so callers can wait on it to continue after this screen.
            var completer = new Completer();
            PushScene(() =>
            {
                return new QuestCompletedScene();
            }, false, () =>
            {
                completer.Complete();
            });
            return completer.future;
        }

        public Future ShowQuestNext()
        {
            var completer = new Completer();
            PushScene(() =>
            {
                return new QuestNextScene();
            }, false, () =>
           {
               completer.Complete();
           });
            return completer.future;
        }

        public Future OpenGrab(string title, AwardDef awardDef, bool overlay = true)
        {
            var completer = new Completer();
            // Assigned inside the factory so that onGrab routes back the very scene it belongs to.
            // onGrab therefore relies on the factory having run before the scene calls it, or it
            // would pass null.
            IAppScene scene = null;
            Action onGrab = () =>
            {
                RouteBack(scene);
            };
            // The overlay flag is forwarded both to StoreGrabScene and as PushScene's second
            // argument.
            PushScene<IAppScene>(() =>
            {
                return scene = new StoreGrabScene(title, awardDef, onGrab, overlay);
            }, overlay, () =>
            {
                completer.Complete();
            });
            return completer.future;
        }

        public Future<int?> OpenRateUs()
        {
            var completer = new Completer<int?>();
            IAppScene scene = null;
            PushScene<IAppScene>(() =>
            {
                // The scene receives the completer and decides when, and with which int? value, to
                // complete it. The Then continuation below then routes that same scene back.
                return scene = new RateUsScene(completer);
            }, false);
            return completer.future.Then(() =>
             {
                 RouteBack(scene);
             });
        }

        public Future<AlertButton> Alert(string title, string message, bool cancellable, string positive = null, string negative = null)
        {
            var completer = new Completer<AlertButton>();
            IAppScene scene = null;
            // Defaults to Cancel. This is also the result for AlertBoxButton.Cancel, because the
            // switch has no case for it.
            AlertButton resultButton = AlertButton.Cancel;
            PushScene<IAppScene>(() =>
            {
                return scene = new AlertBoxScene(title, message, positive, negative, (button) =>
                {
                    // A non-cancellable alert ignores Cancel and stays open. Positive, Negative
                    // and Close still set a result and dismiss it.
                    if (cancellable == false && button == AlertBoxButton.Cancel)
                    {
                        return;
                    }

                    switch (button)
                    {
                        case AlertBoxButton.Positive:
                            resultButton = AlertButton.Positive;
                            break;
                        case AlertBoxButton.Negative:
                            resultButton = AlertButton.Negative;
                            break;
                        case AlertBoxButton.Close:
                            resultButton = AlertButton.Cancel;
                            break;
                    }

                    // resultButton is set before RouteBack, so the completion callback below
                    // reports the button that closed the alert.
                    RouteBack(scene);
                });
            }, false, () =>
        {
            completer.Complete(resultButton);
        });
            return completer.future;
        }

        /// <summary>
        /// Explicit interface implementation that exposes the base RouteBack to code holding an
        /// IAppRouter.
        /// </summary>
        void IAppRouter.RouteBack(IAppScene scene)
        {
            base.RouteBack(scene);
        }
    }
}
