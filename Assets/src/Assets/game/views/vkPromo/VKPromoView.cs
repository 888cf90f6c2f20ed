/*
 * Promo panel. Activate binds five buttons to the model's callbacks as they are at that moment and
 * passes the user list model to the child list view. Deactivate clears the listeners on those
 * buttons and resets the child. Render chooses between login and logout, enables grab, and fills
 * the name and quest texts.
 */
using UnityEngine.UI;

namespace Assets.game.views.vkPromo
{
    public class VKPromoView : UIView<IVkPromoModel>
    {
        public Text m_userName;
        public Text m_questMessage;
        public Text m_questCounter;
        public Button m_login;
        public Button m_logout;
        public Button m_grab;
        public Button m_groupVk;
        public Button m_groupKnife;
        public VKUserListView m_users;

        protected override void Activate()
        {
            m_login.onClick.AddListener(model.onLoginClick.TryInvoke);
            m_logout.onClick.AddListener(model.onLogoutClick.TryInvoke);
            m_grab.onClick.AddListener(model.onGrabClick.TryInvoke);
            m_groupVk.onClick.AddListener(model.onGroupVkClick.TryInvoke);
            m_groupKnife.onClick.AddListener(model.onGroupKnifeClick.TryInvoke);
            m_users.SetModel(model.userList);
        }

        protected override void Deactivate()
        {
            foreach (var button in new[] { m_login, m_logout, m_grab, m_groupVk, m_groupKnife })
            {
                // RemoveAllListeners clears every listener on these buttons, including any that
                // Activate did not add.
                button.onClick.RemoveAllListeners();
            }
            m_users.ResetModel();
        }

        protected override void Render()
        {
            var loginRequired = model.loginRequired.value;
            // Login and logout are exclusive: exactly one of them is active for either value of
            // loginRequired.
            m_login.gameObject.SetActive(loginRequired);
            m_logout.gameObject.SetActive(!loginRequired);
            m_grab.interactable = model.canGrab.value;
            m_userName.text = model.userName.value;
            m_questMessage.text = model.questMessage.value;
            m_questCounter.text = model.questCounter.value;
        }
    }
}
