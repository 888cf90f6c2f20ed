/*
 * Scrolling page that creates pooled views only for panels inside the viewport, while the content
 * height still covers every panel. Scrolling stores the content's y offset in m_scrollValue.
 * m_countersUpdater walks the panel heights to count the panels scrolled past the top and the
 * panels starting before the viewport's bottom edge. m_visiblePanels slices the model's panels by
 * those counts, and Render places the views for that slice and resizes the content.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DraneTro.Async;
using Assets.game.views;

namespace Assets.game.views.collection
{
    public abstract class CollectionPageView<T>: UIView<T>
        where T: ICollectionPageViewModel
    {
        public Canvas m_canvas;
        public ScrollRect m_scroll;
        public RectTransform m_scrollContent;
        public RectOffset m_offset;
        public CollectionPanelView m_knivesPanelPrefab;
        public RectTransform m_knivesPanelParent;

        PooledKeyedViewList<CollectionPanelView, ICollectionPanelViewModel> m_panelViews;
        Atom<int> m_hiddenCount = Atom.Value(0);
        Atom<int> m_visibleCount = Atom.Value(0);
        Atom<float> m_scrollValue = Atom.Value(0f);
        Atom<bool> m_countersUpdater;
        Atom<ICollectionPanelViewModel[]> m_visiblePanels;

        public Canvas canvas => m_canvas;

        protected override void Awake()
        {
            base.Awake();

            m_scroll.onValueChanged.AddListener(OnScrollChanged);

            m_countersUpdater = Atom.Func(() => {
                // The scroll value is read and discarded; the position used below comes straight
                // from the content.
                m_scrollValue.Get();

                var hidden = 0;
                var visible = 0;
                var maxY = rectTransform.sizeDelta.y;
                var y = m_scrollContent.anchoredPosition.y; 
                float addY = m_offset.top;

                var panels = model.panels.value;
                for(var i = 0; i < panels.Length; i++) {
                    var height = m_knivesPanelPrefab.CalcHeight(panels[i]).y;

                    // Example with a top offset of 10, panel heights of 100, a viewport of 250 and
                    // a scroll of 150: panel 0 spans 10 to 110 and is hidden because 150 > 110.
                    // Panels 0 to 3 start before 400 (scroll plus viewport), so hidden is 1 and
                    // the visible count becomes 4 - 1 = 3.
                    if (y > addY + height) {
                        hidden++;
                    }
                    if (addY < y + maxY) {
                        visible++;
                    }

                    addY += height;
                }

                m_hiddenCount.value = hidden;
                m_visibleCount.value = visible - hidden;

                // The return value is constant; what matters is the side effect of updating the
                // two counters.
                return false;
            });

            m_visiblePanels = Atom.Func(() => {
                // Skips the hidden panels and takes the visible count, which in the example above
                // gives panels 1 to 3.
                return model.panels.value.Skip(m_hiddenCount.value).Take(m_visibleCount.value).ToArray();
            });
        }

        void OnScrollChanged(Vector2 value)
        {
            m_scrollValue.value = m_scrollContent.anchoredPosition.y;
        }

        protected override void Activate()
        {
            // Every activation starts the page scrolled to the top.
            m_scroll.verticalNormalizedPosition = 1f;

            if (m_panelViews == null) {
                // Created once and kept across activations; the prefab selector ignores the model,
                // so every panel uses the same prefab.
                m_panelViews = new PooledKeyedViewList<CollectionPanelView, ICollectionPanelViewModel>(model => m_knivesPanelPrefab, m_knivesPanelParent, false);
            }

            // Evaluates the counters once, so the visible slice is known before the first render.
            m_countersUpdater.Get();
        }

        protected override void Deactivate()
        {
            base.Deactivate();

            m_countersUpdater.Deactivate();
            // Returns every panel view to the pool when the model is reset.
            m_panelViews.RemoveAll();
        }

        protected override void Render()
        {
            var hiddenCount = m_hiddenCount.value;

            var nextVisibleItem = m_visibleCount.value + hiddenCount;

            float offsetY = m_offset.top;
            
            var panels = model.panels.value;

            // The offset starts below the top margin and every hidden panel, so the first visible
            // view sits where it would in a full list.
            for(var i = 0; i < hiddenCount; i++) {
                offsetY += m_knivesPanelPrefab.CalcHeight(panels[i]).y;
            }


            m_panelViews.Render(m_visiblePanels.value, (v, m) => {
                // Each visible view is placed at the running offset, which then grows by that
                // panel's height.
                v.rectTransform.anchoredPosition = Vector2.down * offsetY;
                offsetY += m_knivesPanelPrefab.CalcHeight(m).y;
            });

            // Panels below the visible slice still add their heights, so the content stays as tall
            // as the whole list and the scroll range covers all panels.
            for(var i = nextVisibleItem; i < panels.Length; i++) {
                offsetY += m_knivesPanelPrefab.CalcHeight(panels[i]).y;
            }

            var newContentHeight = m_scrollContent.sizeDelta;
            newContentHeight.y = offsetY + m_offset.bottom;
            m_scrollContent.sizeDelta = newContentHeight;
        }
    }
}
