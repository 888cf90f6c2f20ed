using System;
using DraneTro.Async;

namespace Assets.game.views.vkPromo
{
    public interface IVKUserListModel
    {
        /// <summary>
        /// May hold null while the first page loads; the view shows that as an empty list.
        /// </summary>
        IAtom<IVKUserModel[]> users { get; }
        Action onScrollToEnd { get; }
    }
}
