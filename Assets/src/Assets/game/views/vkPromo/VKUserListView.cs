/*
 * Activate creates the keyed list only once and reuses it on later activations, then starts
 * listening to scrolling. Render hands the current users, with null treated as empty, to the keyed
 * list. That list is built with AddItem to create item views and with a callback that destroys an
 * item's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.vkPromo
{
    /// <summary>
    /// Clones the inactive item template per user; scrolling to the bottom asks for more users.
    /// </summary>
    public class VKUserListView : UIView<IVKUserListModel>
    {
        public VKUserView m_item;
        public ScrollRect m_scroll;

        KeyedViewList<VKUserView, IVKUserModel> m_list;

        protected override void Activate()
        {
            m_list = m_list ?? new KeyedViewList<VKUserView, IVKUserModel>(AddItem, o => Destroy(o.gameObject));
            m_scroll.onValueChanged.AddListener(OnScroll);
        }

        protected override void Deactivate()
        {
            m_scroll.onValueChanged.RemoveListener(OnScroll);
            // The listener goes first, then the list's views; the keyed list object itself is kept
            // for the next Activate.
            m_list.RemoveAll();
        }

        protected override void Render()
        {
            m_list.Render(model.users.value ?? new IVKUserModel[0]);
        }

        VKUserView AddItem(IVKUserModel user)
        {
            var view = Instantiate(m_item, m_item.transform.parent);
            view.gameObject.SetActive(true);
            return view;
        }

        void OnScroll(Vector2 position)
        {
            // Normalized scroll y is 0 at the bottom, so every scroll event while at the bottom
            // calls onScrollToEnd again, not only the first one.
            if (position.y <= 0f)
            {
                model.onScrollToEnd.TryInvoke();
            }
        }
    }
}
