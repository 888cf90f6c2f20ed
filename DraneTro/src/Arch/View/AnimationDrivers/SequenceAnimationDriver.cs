/*
 * Drives a view's show and hide animations and staggers the first render of list children. Each
 * child waits its index times an interval, then plays a tween built from an asset, and the
 * returned future completes when that sequence ends. Later shows and all hides go to the base
 * driver after the running tween is finished. The driver also supplies its RectTransform and
 * CanvasGroup to the tween asset.
 */
using System;
using UnityEngine;
using DraneTro.Async;
using DraneTro.Tweens;

namespace DraneTro.Arch.View.AnimationDrivers {
    public class SequenceAnimationDriver : ViewAnimationDriver, ITweenAssetInjector {

        [Header("First Render")]
        public float m_firstRenderInterval = 0.05f;

        public RectTransform m_rectTransform;
        public CanvasGroup m_canvasGroup;

        public TweenAsset m_firstRenderAnimation;

        TweenBase m_tween = Tween.idle();

        public override Future Show(IView view) {
            m_tween.Complete();

            if (ViewContext.FirstRender) {
                int childIndex = ViewContext.ChildIndex;
                // With the default 0.05 interval, the child at index 3 waits 0.15 seconds.
                float duration = m_firstRenderInterval * childIndex;

                // The object stays hidden during the delay and reappears when the play tween
                // starts. Deactivating runs OnDisable on the previous tween before the new one is
                // stored, so the new tween is not cancelled.
                gameObject.SetActive(false);

                var playTween = m_firstRenderAnimation.CreateTween(this);
                playTween.externStart = () => {
                    gameObject.SetActive(true);
                };

                var tween = Tween.sequence(Tween.delay(duration), playTween);
                m_tween = tween;

                var completer = new Completer();
                tween.externComplete = () => {
                    completer.Complete();
                };
                gameObject.StartTween(tween);
                return completer.future;
            } else {
                return base.Show(view);
            }
        }

        public override Future Hide(IView view) {
            m_tween.Complete();
            return base.Hide(view);
        }

        void Awake() {
            if (m_rectTransform == null)
                m_rectTransform = GetComponent<RectTransform>();

            if (m_canvasGroup == null)
                m_canvasGroup = GetComponent<CanvasGroup>();
        }

        // ITweenAssetInjector

        UnityEngine.Object ITweenAssetInjector.GetInjection<T>(string name) {
            var type = typeof(T);
            if (type == typeof(RectTransform) || type == typeof(Transform)) {
                return m_rectTransform;
            } else if (type == typeof(CanvasGroup)) {
                return m_canvasGroup;
            } else {
                throw new UnityException($"Unexpected type {type.Name} for {name}");
            }
        }

        void OnDisable() {
            m_tween.Cancel();
        }
    }
}
