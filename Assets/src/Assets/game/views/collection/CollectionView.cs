/*
 * Hosts the knives, levels and sets pages. Activate hands each page its part of the model and
 * wires the three tabs to SetTab with 1, 2 or 3. Deactivate resets the pages and removes the tab
 * listeners.
 */
using UnityEngine.UI;

namespace Assets.game.views.collection
{
    /// <summary>
    /// The three collection pages with a tab button each; tab 1 is knives, 2 levels, 3 sets.
    /// </summary>
    public class CollectionView : UIView<ICollectionViewModel>
    {
        public const string PREFAB = "UI/Collection";

        public CollectionKnivesView m_knives;
        public CollectionLevelsView m_levels;
        public CollectionSetsView m_sets;
        public Button m_knivesTab;
        public Button m_levelsTab;
        public Button m_setsTab;

        /// <summary>
        /// The tab listeners are added on each activation, so Deactivate must remove them or they
        /// would stack.
        /// </summary>
        protected override void Activate()
        {
            m_knives.SetModel(model.knives);
            m_levels.SetModel(model.levels);
            m_sets.SetModel(model.sets);
            m_knivesTab.onClick.AddListener(() => SetTab(1));
            m_levelsTab.onClick.AddListener(() => SetTab(2));
            m_setsTab.onClick.AddListener(() => SetTab(3));
        }

        protected override void Deactivate()
        {
            m_knives.ResetModel();
            m_levels.ResetModel();
            m_sets.ResetModel();
            m_knivesTab.onClick.RemoveAllListeners();
            m_levelsTab.onClick.RemoveAllListeners();
            m_setsTab.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Activates the page whose number matches and hides the other two. A number outside 1–3
        /// hides all three.
        /// </summary>
        public void SetTab(int tab)
        {
            m_knives.gameObject.SetActive(tab == 1);
            m_levels.gameObject.SetActive(tab == 2);
            m_sets.gameObject.SetActive(tab == 3);
        }
    }
}
