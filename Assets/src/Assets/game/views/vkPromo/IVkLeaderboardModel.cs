/*
 * Leaderboard contract: a login flag, a global-or-friends mode flag, the user list model and three
 * button callbacks.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.vkPromo
{
    public interface IVkLeaderboardModel
    {
        IAtom<bool> loginRequired { get; }
        IAtom<bool> global { get; }
        IVKUserListModel userList { get; }
        Action onLoginClick { get; }
        Action onFriendsOnlyClick { get; }
        Action onGlobalClick { get; }
    }
}
