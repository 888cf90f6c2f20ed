/*
 * Settable IVKUserListModel: the users atom and the scroll-to-end callback.
 */
using System;
using DraneTro.Async;

namespace Assets.game.views.vkPromo
{
    public class VKUserListModel : IVKUserListModel
    {
        public IAtom<IVKUserModel[]> users { get; set; }
        public Action onScrollToEnd { get; set; }
    }
}
