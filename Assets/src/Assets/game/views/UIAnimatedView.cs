/*
 * Adds optional show and hide animations to UIView. Each call first raises m_onShown with the new
 * state. It then either falls back to plain activation or builds a tween from the animation asset
 * for the assigned RectTransform and CanvasGroup. Both directions share m_tween, so starting one
 * cancels whichever animation is still running.
 */
using UnityEngine;
using DraneTro.Async;
using DraneTro.Tweening;
using DraneTro.Unity;

namespace Assets.game.views
{
    public abstract class UIAnimatedView<TModel>: UIView<TModel>
    {
        [Header("Animation")]
        [SerializeField]
        RectTransform m_rectTransform;
        [SerializeField]
        CanvasGroup m_canvasGroup;
        [SerializeField]
        UIAnimation.UIAnimationAsset m_showAnimation;
        [SerializeField]
        UIAnimation.UIAnimationAsset m_hideAnimation;
        [SerializeField]
        UnityEngine.Events.UnityBoolEvent m_onShown;

        TweenBase m_tween;
        
        public sealed override Future Show()
        {
            m_onShown.Invoke(true);

            if (m_showAnimation == null) {
                return base.Show();
            }
            else {  
                var tween = m_showAnimation.CreateTween(m_rectTransform, m_canvasGroup);
                // The object is activated when the show tween starts rather than when it is built.
                tween.externStart = () => gameObject.SetActive(true);
                return gameObject.StartTweenAsFuture(tween, ref m_tween);
            }
        }

        public sealed override Future Hide()
        {
            m_onShown.Invoke(false);

            if (m_hideAnimation == null) {
                return base.Hide();
            }
            else {  
                var tween = m_hideAnimation.CreateTween(m_rectTransform, m_canvasGroup);
                // Deactivation waits for the hide tween to complete, so the object stays visible
                // while the animation plays.
                tween.externComplete = () => gameObject.SetActive(false);
                return gameObject.StartTweenAsFuture(tween, ref m_tween);
            }
        }
    }        
}
