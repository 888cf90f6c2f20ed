/*
 * Settable IVkPromoModel that holds the promo screen's flags, texts, user list and five callbacks.
 */
using System;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.vkPromo
{
    public class VkPromoModel : IVkPromoModel
    {
        public IAtom<bool> loginRequired { get; set; }
        public IAtom<bool> canGrab { get; set; }
        public IAtom<string> userName { get; set; }
        /// <summary>
        /// userAvatar is not part of IVkPromoModel, so VKPromoView cannot read it through the
        /// interface.
        /// </summary>
        public IAtom<Texture2D> userAvatar { get; set; }
        public IVKUserListModel userList { get; set; }
        public IAtom<string> questMessage { get; set; }
        public IAtom<string> questCounter { get; set; }
        public Action onLoginClick { get; set; }
        public Action onLogoutClick { get; set; }
        public Action onGrabClick { get; set; }
        public Action onGroupVkClick { get; set; }
        public Action onGroupKnifeClick { get; set; }
    }
}
