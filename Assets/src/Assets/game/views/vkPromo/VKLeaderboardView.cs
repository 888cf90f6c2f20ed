/*
 * Leaderboard panel. Activate wires three buttons to the model and hands the user list model to
 * the child list view, and Deactivate undoes both. Render shows login only when it is required.
 */
using UnityEngine.UI;

namespace Assets.game.views.vkPromo
{
    public class VKLeaderboardView : UIView<IVkLeaderboardModel>
    {
        public Button m_login;
        public Button m_friendsOnly;
        public Button m_global;
        public VKUserListView m_users;

        protected override void Activate()
        {
            // The callback is captured here, so replacing it on the model later has no effect
            // until the next Activate.
            m_login.onClick.AddListener(model.onLoginClick.TryInvoke);
            m_friendsOnly.onClick.AddListener(model.onFriendsOnlyClick.TryInvoke);
            m_global.onClick.AddListener(model.onGlobalClick.TryInvoke);
            m_users.SetModel(model.userList);
        }

        protected override void Deactivate()
        {
            foreach (var button in new[] { m_login, m_friendsOnly, m_global })
            {
                button.onClick.RemoveAllListeners();
            }
            m_users.ResetModel();
        }

        protected override void Render()
        {
            m_login.gameObject.SetActive(model.loginRequired.value);
            // The button for the current mode is disabled: in global mode only friends-only can be
            // clicked, and the reverse.
            m_friendsOnly.interactable = model.global.value;
            m_global.interactable = !model.global.value;
        }
    }
}
