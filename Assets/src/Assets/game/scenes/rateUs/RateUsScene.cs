/*
 * Offers five star buttons and Close. The chosen rating, or null, is handed to the completer once.
 */
using System.Linq;
using Assets.game.views.list;
using DraneTro.Async;
using DraneTro.Localization;

namespace Assets.game.scenes.rateUs
{
    /// <summary>
    /// A star completes the router's future with its number, closing with null; the router pops
    /// the scene once the future completes.
    /// </summary>
    internal class RateUsScene : SingleViewScene<ListView, ListModel>
    {
        private readonly Completer<int?> m_completer;
        /// <summary>
        /// Set on the first Complete, so that later taps or Back do not complete the completer a
        /// second time.
        /// </summary>
        private bool m_done;

        public RateUsScene(Completer<int?> completer)
        {
            m_completer = completer;
            // Star i is labeled with i asterisks; star 3 shows "***" and completes with 3.
            var stars = Enumerable.Range(1, 5).Select(i => new ListItemModel("Star" + i, Atom.Value(new string('*', i)), () => Complete(i)));
            var close = new ListItemModel("Close", "CLOSE", () => Complete(null));
            CreateView(ListView.PREFAB, new ListModel
            {
                title = Atom.Value("RATEUS_TITLE".Localize()),
                items = stars.Concat(new[] { close }).ToArray()
            });
        }

        /// <summary>
        /// Back counts as closing without a rating.
        /// </summary>
        protected override void OnBack()
        {
            Complete(null);
        }

        private void Complete(int? rating)
        {
            if (m_done)
            {
                return;
            }
            m_done = true;
            m_completer.Complete(rating);
        }
    }
}
