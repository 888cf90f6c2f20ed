/*
 * Shows a text button. Render copies the model's text atom into a TMP label, and each click
 * invokes the model's onTap through TryInvoke. TextButton is a plain model that holds both.
 */
using System;
using DraneTro.Async;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DraneTro.Arch.View.Primitives
{
	public sealed class TextButtonView : UIView<ITextButton>
	{
		[SerializeField, NotNull] private TMP_Text m_text;
		[SerializeField, NotNull] private Button m_button;

		protected override void Awake()
		{
			base.Awake();
			// The listener reads model at click time, so it acts on whichever model is current.
			m_button.onClick.AddListener(() => model.onTap.TryInvoke());
		}

		protected override void Render()
		{
			base.Render();
			m_text.text = model.text.value;
		}
	}

	public class TextButton : ITextButton
	{
		public IAtom<string> text { get; private set; }
		public Action onTap { get; private set; }

		public TextButton(IAtom<string> text, Action onTap)
		{
			this.text = text;
			this.onTap = onTap;
		}
	}
}
