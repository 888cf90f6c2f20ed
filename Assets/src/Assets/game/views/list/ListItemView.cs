/*
 * One list button. Activate names the GameObject after the model key and hooks OnClick. Render
 * shows the label and applies the enabled flag. Deactivate unhooks OnClick.
 */
using UnityEngine.UI;

namespace Assets.game.views.list
{
    public class ListItemView : UIView<ListItemModel>
    {
        public Text m_label;
        public Button m_button;

        protected override void Activate()
        {
            gameObject.name = model.key;
            m_button.onClick.AddListener(OnClick);
        }

        protected override void Deactivate()
        {
            // Removes only this view's own listener, so listeners added elsewhere to the button
            // stay.
            m_button.onClick.RemoveListener(OnClick);
        }

        protected override void Render()
        {
            m_label.text = model.label.value;
            m_button.interactable = model.enabled.value;
        }

        void OnClick()
        {
            model.onClick.TryInvoke();
        }
    }
}
