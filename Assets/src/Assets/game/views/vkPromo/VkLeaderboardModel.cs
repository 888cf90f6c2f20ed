/*
 * Settable IVkLeaderboardModel: login and global flags, the user list model, and the login,
 * friends-only and global callbacks.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.vkPromo
{
    public class VkLeaderboardModel : IVkLeaderboardModel
    {
        public IAtom<bool> loginRequired { get; set; }
        public IAtom<bool> global { get; set; }
        public IVKUserListModel userList { get; set; }
        public Action onLoginClick { get; set; }
        public Action onFriendsOnlyClick { get; set; }
        public Action onGlobalClick { get; set; }
    }
}
