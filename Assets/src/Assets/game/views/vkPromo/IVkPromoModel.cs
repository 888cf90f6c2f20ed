/*
 * Promo screen contract read by VKPromoView: login and grab flags, the user name, the quest
 * message and counter, a user list model, and five button callbacks.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.vkPromo
{
    public interface IVkPromoModel
    {
        IAtom<bool> loginRequired { get; }
        IAtom<bool> canGrab { get; }
        IAtom<string> userName { get; }
        IVKUserListModel userList { get; }
        IAtom<string> questMessage { get; }
        IAtom<string> questCounter { get; }
        Action onLoginClick { get; }
        Action onLogoutClick { get; }
        Action onGrabClick { get; }
        Action onGroupVkClick { get; }
        Action onGroupKnifeClick { get; }
    }
}
