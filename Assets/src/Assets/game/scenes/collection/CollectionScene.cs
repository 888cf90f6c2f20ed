/*
 * Collection screen that builds its whole view model once in the constructor from the located
 * knives, levels, knife sets and account. The knives and levels tabs each hold one panel of all
 * ids, while the sets tab holds one panel per set listing that set's knife ids. Items share two
 * builders: knife items open the knife details, level items select the level, and both show a
 * label recomputed from account state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.game.logic.account;
using Assets.game.logic.knifeSetsRepo;
using Assets.game.logic.knivesRepo;
using Assets.game.logic.levelsRepo;
using Assets.game.scenes.knifeDetails;
using Assets.game.views.collection;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.collection
{
    /// <summary>
    /// Knives, levels and knife sets; a knife opens its details, an owned level is selected.
    /// </summary>
    internal class CollectionScene : SingleViewScene<CollectionView, ICollectionViewModel>
    {
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly KnivesRepo m_knives = Locator.Resolve<KnivesRepo>();
        private readonly LevelsRepo m_levels = Locator.Resolve<LevelsRepo>();
        private readonly KnifeSetsRepo m_sets = Locator.Resolve<KnifeSetsRepo>();

        /// <summary>
        /// tab is forwarded to the view after the model is set, so the screen opens on that tab.
        /// </summary>
        public CollectionScene(int tab)
        {
            CreateView(CollectionView.PREFAB, new CollectionViewModel
            {
                knives = new CollectionKnivesViewModel { panels = Panels(Panel("COLLECTION_KNIVES", m_knives.knives.Select(k => k.id), KnifeItem)) },
                levels = new CollectionLevelsViewModel { panels = Panels(Panel("COLLECTION_LEVELS", m_levels.levels.Select(l => l.id), LevelItem)) },
                sets = new CollectionSetsViewModel { panels = Panels(m_sets.sets.Select(s => Panel(s.id, s.knives, KnifeItem)).ToArray()) }
            });
            view.SetTab(tab);
        }

        protected override bool? backButtonVisible
        {
            get { return true; }
        }

        /// <summary>
        /// Wraps the panels in a constant atom; the panel list itself never changes while the scene
        /// lives.
        /// </summary>
        private static IAtom<ICollectionPanelViewModel[]> Panels(params ICollectionPanelViewModel[] panels)
        {
            return Atom.Value(panels);
        }

        /// <summary>
        /// key serves as both panel key and localization key, so a set's id must also be a
        /// localization key for its title.
        /// </summary>
        private static ICollectionPanelViewModel Panel(string key, IEnumerable<string> ids, Func<string, ICollectionItemViewModel> item)
        {
            return new CollectionPanelViewModel { key = key, title = key.Localize(), items = ids.Select(item).ToArray() };
        }

        /// <summary>
        /// The label is an Atom.Func over ownership and the active knife, so the view can refresh
        /// it after a knife is bought or equipped.
        /// </summary>
        private ICollectionItemViewModel KnifeItem(string id)
        {
            return new CollectionItemViewModel
            {
                key = id,
                label = Atom.Func(() => Label(id, m_account.HasKnife(id), m_account.activeKnife.value)),
                onClick = () => router.ShowKnifeDetails(new KnifeDetailsProps { knifeId = id })
            };
        }

        /// <summary>
        /// Same label rule as knives, read against the active level.
        /// </summary>
        private ICollectionItemViewModel LevelItem(string id)
        {
            return new CollectionItemViewModel
            {
                key = id,
                label = Atom.Func(() => Label(id, m_account.HasLevel(id), m_account.activeLevel.value)),
                onClick = () =>
                {
                    // Clicking a level that is not owned does nothing.
                    if (m_account.HasLevel(id))
                    {
                        m_account.SelectLevel(id);
                    }
                }
            };
        }

        /// <summary>
        /// "knife01 *" for the active one, "knife02 -" for one not owned.
        /// </summary>
        private static string Label(string id, bool owned, string active)
        {
            // The active id wins over ownership, an owned inactive id gets no mark, and only an
            // unowned inactive id gets " -".
            return id + (id == active ? " *" : owned ? "" : " -");
        }
    }
}
