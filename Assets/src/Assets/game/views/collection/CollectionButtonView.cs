using UnityEngine.UI;

namespace Assets.game.views.collection
{
    /// <summary>
    /// A knife or level of a panel: its label on a button named after its key.
    /// </summary>
    public sealed class CollectionButtonView : CollectionItemView<ICollectionItemViewModel>
    {
        public Text m_label;
        public Button m_button;

        protected override void Activate()
        {
            gameObject.name = model.key;
            m_button.onClick.AddListener(model.OnClick);
        }

        protected override void Deactivate()
        {
            m_button.onClick.RemoveListener(model.OnClick);
        }

        protected override void Render()
        {
            m_label.text = model.label.value;
        }
    }
}
