/*
 * Builds the main menu as one list view. The title shows the best score, and one button each opens
 * Play or another menu screen through the router. The daily bonus button shows its countdown until
 * a bonus is ready and then grabs it. Labels built with Atom.Func are recomputed from the account
 * and daily bonus atoms they read.
 */
using Assets.game.logic.account;
using Assets.game.logic.dailyBonus;
using Assets.game.scenes.commands;
using Assets.game.views.list;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.main
{
    /// <summary>
    /// The best score, Play, the daily bonus (its countdown until it is ready) and the menu
    /// screens.
    /// </summary>
    internal class MainMenuScene : SingleViewScene<ListView, ListModel>
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly DailyBonus m_dailyBonus = Locator.Resolve<DailyBonus>();

        public MainMenuScene()
        {
            // Reads hasBonus and timeLeft inside the atom so the label switches between the bonus
            // text and the countdown on its own. The colons are escaped because a TimeSpan custom
            // format needs it; 1 hour 5 minutes 3 seconds shows "01:05:03".
            var bonusLabel = Atom.Func(() => m_dailyBonus.hasBonus.value
                ? "MENU_DAILY_BONUS".Localize()
                : m_dailyBonus.timeLeft.value.ToString(@"hh\:mm\:ss"));
            // The same hasBonus atom that picks the bonus label is also handed to the DailyBonus
            // item as its fourth argument, as the roulette scene does with its CanSpin atoms.
            CreateView(ListView.PREFAB, new ListModel
            {
                title = Atom.Func(() => "MENU_BEST_SCORE".Localize("score", m_account.bestScore.value)),
                items = new[]
                {
                    new ListItemModel("Play", "MENU_PLAY", () => router.OpenPlayground()),
                    new ListItemModel("DailyBonus", bonusLabel, () => new GrabDailyAwardCommand().Execute(), m_dailyBonus.hasBonus),
                    new ListItemModel("Collection", "MENU_COLLECTION", () => router.OpenCollection()),
                    new ListItemModel("Roulette", "MENU_ROULETTE", () => router.OpenRoulette()),
                    new ListItemModel("Store", "MENU_STORE", () => router.OpenStore()),
                    new ListItemModel("Starterpack", "MENU_STARTERPACK", () => router.OpenStarterpack()),
                    new ListItemModel("VKPromo", "MENU_VKPROMO", () => router.OpenVKPromo()),
                    new ListItemModel("Leaderboard", "MENU_LEADERBOARD", () => router.OpenLeaderboard()),
                    new ListItemModel("Settings", "MENU_SETTINGS", () => router.OpenSettings())
                }
            });
        }

        /// <summary>
        /// Hidden because this scene is the root of the stack.
        /// </summary>
        protected override bool? backButtonVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The menu is the root of the stack, so Back leaves it open.
        /// </summary>
        protected override void OnBack()
        {
        }
    }
}
