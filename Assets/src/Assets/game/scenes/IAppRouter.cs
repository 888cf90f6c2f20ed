/*
 * Navigation contract for moving between app screens and dialogs; several methods return a Future
 * the caller can chain on instead of returning immediately usable results.
 */
using DraneTro.Async;
using UnityEngine;
using Assets.game.model.shared.award;
using Assets.game.scenes.knifeDetails;

namespace Assets.game.scenes
{
    interface IAppRouter
    {
        IAppScene activeScene { get; }
        void RouteBack(IAppScene scene);
        Future OpenGrab(string title, AwardDef awardDef, bool overlay = true);
        /// <summary>
        /// Both button labels default to null, and the result reports which AlertButton was chosen.
        /// </summary>
        Future<AlertButton> Alert(string title, string message, bool cancellable, string positive = null, string negative = null);
        Future ShowQuestCompleted();
        Future ShowQuestNext();
        void ShowKnifeDetails(KnifeDetailsProps props);
        void OpenAuthors();
        void OpenSettings();
        void OpenStore();
        void OpenPlayground();
        void OpenMainMenu();
        void OpenLeaderboard();
        void OpenRoulette();
        void OpenCollection(int tab = 1);
        void OpenVKPromo();
        void OpenStarterpack();
        /// <summary>
        /// The result is a nullable int, so callers must handle a null value.
        /// </summary>
        Future<int?> OpenRateUs();
    }
}
