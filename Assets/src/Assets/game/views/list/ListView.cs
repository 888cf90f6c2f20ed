/*
 * Activate clones the item template under the template's parent once for each item model,
 * activates the clone and gives it its model. Deactivate resets and destroys every clone and
 * clears the list, so the next Activate starts from no buttons. Render shows the title and text,
 * and blank strings when their atoms are null.
 */
using System.Collections.Generic;
using UnityEngine.UI;

namespace Assets.game.views.list
{
    /// <summary>
    /// A title, a text and a column of buttons cloned from the inactive item template.
    /// </summary>
    public class ListView : UIView<ListModel>
    {
        public const string PREFAB = "UI/List";

        public Text m_title;
        public Text m_text;
        public ListItemView m_item;

        readonly List<ListItemView> m_items = new List<ListItemView>();

        protected override void Activate()
        {
            // A null items array yields no buttons.
            foreach (var item in model.items ?? new ListItemModel[0])
            {
                var view = Instantiate(m_item, m_item.transform.parent);
                view.gameObject.SetActive(true);
                view.SetModel(item);
                m_items.Add(view);
            }
        }

        protected override void Deactivate()
        {
            foreach (var view in m_items)
            {
                // Each clone's model is reset before its GameObject is destroyed.
                view.ResetModel();
                Destroy(view.gameObject);
            }
            m_items.Clear();
        }

        protected override void Render()
        {
            m_title.text = model.title != null ? model.title.value : "";
            m_text.text = model.text != null ? model.text.value : "";
        }
    }
}
