/*
 * Static credits screen: a list view with a localized title and text and no items, with the bar's
 * back button forced on.
 */
using Assets.game.views.list;
using DraneTro.Async;
using DraneTro.Localization;

namespace Assets.game.scenes.authors
{
    internal class AuthorsScene : SingleViewScene<ListView, ListModel>
    {
        public AuthorsScene()
        {
            CreateView(ListView.PREFAB, new ListModel
            {
                title = Atom.Value("AUTHORS_TITLE".Localize()),
                text = Atom.Value("AUTHORS_TEXT".Localize())
            });
        }

        protected override bool? backButtonVisible
        {
            get { return true; }
        }
    }
}
