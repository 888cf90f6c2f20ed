/*
 * One user row. Activate names the GameObject by the user's key and binds the action button to the
 * model's OnActionClick. Deactivate unbinds it, and Render shows the name.
 */
using UnityEngine.UI;

namespace Assets.game.views.vkPromo
{
    public class VKUserView : UIView<IVKUserModel>
    {
        public Text m_name;
        public Button m_action;

        protected override void Activate()
        {
            gameObject.name = model.key;
            m_action.onClick.AddListener(model.OnActionClick);
        }

        protected override void Deactivate()
        {
            m_action.onClick.RemoveListener(model.OnActionClick);
        }

        protected override void Render()
        {
            m_name.text = model.userName.value;
        }
    }
}
