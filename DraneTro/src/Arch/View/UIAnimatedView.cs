/*
 * Adds tweened show and hide to UIView. Both first raise m_onShown with true or false. When the
 * matching TweenAsset is set, they build a tween from it, with this view injecting its
 * RectTransform or CanvasGroup, and run it through StartTweenAsFuture on m_tween; otherwise they
 * fall back to UIView's behaviour. The object is activated when the show tween starts and
 * deactivated only when the hide tween completes, so both animations play on an active object.
 */
using DraneTro.Async;
using DraneTro.Tweens;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace DraneTro.Arch.View
{
	public abstract class UIAnimatedView<TModel> : UIView<TModel>, IAnimatedView, IView, ITweenAssetInjector
	{
		GameObject IView.gameObject => gameObject;

		[Header("Animation"), SerializeField] private RectTransform m_rectTransform;
		[SerializeField] private CanvasGroup m_canvasGroup;
		[SerializeField] private TweenAsset m_showAnimation;
		[SerializeField] private TweenAsset m_hideAnimation;
		[SerializeField] private ViewShownEvent m_onShown;

		private TweenBase m_tween;

		public sealed override Future Show()
		{
			m_onShown.Invoke(true);

			if (m_showAnimation == null)
			{
				return base.Show();
			}

			var tween = m_showAnimation.CreateTween(this);
			tween.externStart = ShowAction;
			return gameObject.StartTweenAsFuture(tween, ref m_tween);
		}

		public sealed override Future Hide()
		{
			m_onShown.Invoke(false);

			if (m_hideAnimation == null)
			{
				return base.Hide();
			}

			var tween = m_hideAnimation.CreateTween(this);
			tween.externComplete = HideAction;
			return gameObject.StartTweenAsFuture(tween, ref m_tween);
		}

		private void ShowAction()
		{
			gameObject.SetActive(true);
		}

		private void HideAction()
		{
			gameObject.SetActive(false);
		}

		Object ITweenAssetInjector.GetInjection<T>(string name)
		{
			var type = typeof(T);
			// Transform requests also get the RectTransform; any type other than these three
			// throws.
			if (type == typeof(RectTransform) || type == typeof(Transform))
			{
				return m_rectTransform;
			}

			if (type == typeof(CanvasGroup))
			{
				return m_canvasGroup;
			}

			throw new UnityException($"Unexpected type {type.Name} for {name}");
		}
	}

	[System.Serializable]
	public class ViewShownEvent : UnityEvent<bool>
	{
	}
}
