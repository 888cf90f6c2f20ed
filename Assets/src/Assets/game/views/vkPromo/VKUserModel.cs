using System;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.vkPromo
{
    /// <summary>
    /// Equal by key, so a user loaded twice is kept once when lists are unioned.
    /// </summary>
    public class VKUserModel : IVKUserModel
    {
        public string key { get; set; }
        public IAtom<string> userName { get; set; }
        public IAtom<Texture2D> avatar { get; set; }
        public Action onActionClick { get; set; }

        public void OnActionClick()
        {
            onActionClick.TryInvoke();
        }

        public override bool Equals(object obj)
        {
            var other = obj as VKUserModel;
            return other != null && other.key == key;
        }

        public override int GetHashCode()
        {
            return key != null ? key.GetHashCode() : 0;
        }
    }
}
