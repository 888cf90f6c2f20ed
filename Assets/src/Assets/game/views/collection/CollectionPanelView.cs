/*
 * Renders a titled panel. Item buttons are cloned from a template and managed by a keyed view
 * list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.collection
{
    /// <summary>
    /// A titled panel of item buttons; CalcHeight gives its height from the item count alone.
    /// </summary>
    public class CollectionPanelView : UIView<ICollectionPanelViewModel>
    {
        const float TITLE_HEIGHT = 60f;
        const float ITEM_HEIGHT = 100f;

        public Text m_title;
        public CollectionButtonView m_item;

        KeyedViewList<ICollectionItemView, ICollectionItemViewModel> m_items;

        /// <summary>
        /// Height depends only on the item count: three items give 60 + 3 × 100 = 360, with x
        /// always 0.
        /// </summary>
        public Vector2 CalcHeight(ICollectionPanelViewModel model)
        {
            return new Vector2(0f, TITLE_HEIGHT + ITEM_HEIGHT * model.items.Length);
        }

        protected override void Activate()
        {
            // The list is created on first activation and reused. Its remove callback destroys
            // each item view's game object.
            m_items = m_items ?? new KeyedViewList<ICollectionItemView, ICollectionItemViewModel>(AddItem, o => Destroy(o.gameObject));
            m_items.Render(model.items);
        }

        protected override void Deactivate()
        {
            // Removes every item view so the next activation rebuilds from the new model.
            m_items.RemoveAll();
        }

        protected override void Render()
        {
            m_title.text = model.title;
        }

        /// <summary>
        /// Clones the template under the template's own parent and activates the clone.
        /// </summary>
        ICollectionItemView AddItem(ICollectionItemViewModel item)
        {
            var view = Instantiate(m_item, m_item.transform.parent);
            view.gameObject.SetActive(true);
            return view;
        }
    }
}
