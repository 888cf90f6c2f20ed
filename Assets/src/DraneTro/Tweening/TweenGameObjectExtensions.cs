using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Tweening
{
    public static class TweenGameObjectExtensions
    {
        /// <summary>
        /// The tween is cancelled if the object is destroyed before it finishes.
        /// </summary>
        public static void StartTween(this GameObject go, TweenBase tween, TweenStartMode mode)
        {
            if (!tween.Step(0f))
                new Timer(dt => {
                    if (go)
                        return tween.Step(dt);
                    tween.Cancel();
                    return true;
                }, true);
        }
    }
}
