/*
 * Lists the settings actions: opening the authors, rating the game and logging out. Back is shown.
 */
using Assets.game.logic.rateUs;
using Assets.game.scenes.commands;
using Assets.game.views.list;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.settings
{
    internal class SettingsScene : SingleViewScene<ListView, ListModel>
    {
        private readonly RateUs m_rateUs = Locator.Resolve<RateUs>();

        public SettingsScene()
        {
            // Rate waits for the rate-us future and hands its result to RateUs.SetRating. A star
            // gives 1 to 5; Close or Back gives null.
            CreateView(ListView.PREFAB, new ListModel
            {
                title = Atom.Value("SETTINGS_TITLE".Localize()),
                items = new[]
                {
                    new ListItemModel("Authors", "SETTINGS_AUTHORS", () => router.OpenAuthors()),
                    new ListItemModel("Rate", "SETTINGS_RATE", () => router.OpenRateUs().Then(rating => m_rateUs.SetRating(rating))),
                    new ListItemModel("Logout", "SETTINGS_LOGOUT", () => new LogoutCommand().Execute())
                }
            });
        }

        /// <summary>
        /// Shown so the player can leave settings.
        /// </summary>
        protected override bool? backButtonVisible
        {
            get { return true; }
        }
    }
}
