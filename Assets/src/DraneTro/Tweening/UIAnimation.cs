/*
 * A tween that fades a CanvasGroup's alpha and moves a RectTransform's anchored position linearly
 * between an asset's from and to values; it can only be built through the asset's CreateTween.
 * Each update turns the elapsed time into a fraction t of the duration. Movement is applied as a
 * change against a per-rect offset shared by all animations, so other changes to the position are
 * kept rather than overwritten.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace DraneTro.Tweening
{
    /// <summary>
    /// Fades the canvas group and moves the rect by an offset from where it rests.
    /// </summary>
    public class UIAnimation : TweenBase
    {
        /// <summary>
        /// The offset each rect is moved by now, so a cancelled animation leaves no drift.
        /// </summary>
        static readonly ConditionalWeakTable<RectTransform, StrongBox<Vector2>> s_offsets = new ConditionalWeakTable<RectTransform, StrongBox<Vector2>>();

        readonly UIAnimationAsset m_asset;
        readonly RectTransform m_rect;
        readonly CanvasGroup m_group;
        float m_time;

        UIAnimation(UIAnimationAsset asset, RectTransform rect, CanvasGroup group)
        {
            m_asset = asset;
            m_rect = rect;
            m_group = group;
        }

        protected override bool OnUpdate(float dt)
        {
            m_time += dt;
            // A zero or negative duration jumps straight to the end state on the first step. For
            // example, a duration of 0.25 after 0.1 s gives t 0.4.
            var t = m_asset.duration > 0f ? Mathf.Clamp01(m_time / m_asset.duration) : 1f;
            if (m_group != null)
                m_group.alpha = Mathf.Lerp(m_asset.fromAlpha, m_asset.toAlpha, t);
            if (m_rect != null) {
                // The shared offset starts at whatever an earlier animation on this rect left
                // behind, so the motion is measured from the rect's rest position, not from where
                // it currently sits.
                var offset = s_offsets.GetOrCreateValue(m_rect);
                var next = Vector2.Lerp(m_asset.fromOffset, m_asset.toOffset, t);
                // Only the change in offset is added. Moving from (0,0) to (0,10), a step at t 0.4
                // adds 4, and a later step at t 1 adds 6.
                m_rect.anchoredPosition = m_rect.anchoredPosition + next - offset.Value;
                offset.Value = next;
            }
            // Returning true lets TweenBase mark the tween finished and fire externComplete.
            return t >= 1f;
        }

        public class UIAnimationAsset : ScriptableObject
        {
            public float duration = 0.25f;
            public float fromAlpha;
            public float toAlpha = 1f;
            public Vector2 fromOffset;
            public Vector2 toOffset;

            /// <summary>
            /// Either argument may be null, and that part of the animation is then skipped.
            /// </summary>
            public TweenBase CreateTween(RectTransform rectTransform, CanvasGroup canvasGroup) => new UIAnimation(this, rectTransform, canvasGroup);
        }
    }
}
