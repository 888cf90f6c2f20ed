/*
 * A keyed user model that exposes a name and an avatar texture as IAtom values, plus an
 * action-click callback.
 */
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.vkPromo
{
    public interface IVKUserModel : IHasKey
    {
        IAtom<string> userName { get; }
        IAtom<Texture2D> avatar { get; }
        void OnActionClick();
    }
}
