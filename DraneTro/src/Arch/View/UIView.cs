/*
 * Base for views bound to a TModel model. Assigning a non-null model goes to SetModel, while
 * assigning null resets the view: WillModelReset runs, children found in the last render are
 * reset, the render reaction is unlinked, and the default model is stored. Each model swap
 * detaches the old model and attaches the new one. RenderAction clears the child list and runs
 * Render inside a render scope that makes this view the current tree element, so children register
 * again on every render.
 */
using System.Collections.Generic;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DraneTro.Arch.View
{
	public abstract partial class UIView<TModel> : UIBehaviour, IView<TModel>, IView, IViewTreeElement
	{
		GameObject IView.gameObject => gameObject;

		[SerializeField] private ViewAnimationDriver m_animationDriver;

		private ModelAtom m_model = new ModelAtom();
		private bool m_hasModel;
		private ReactionAtom m_renderAtom;
		private readonly ViewRenderScope m_renderScope = new ViewRenderScope();
		private readonly List<IViewTreeElement> m_childrens = new List<IViewTreeElement>();

		public bool hasModel
		{
			get { return m_hasModel; }
		}

		public TModel model
		{
			get { return m_model.value; }
			set
			{
				// For a value-type TModel this is always true, so the setter can never reset such
				// a view.
				if (value != null)
				{
					SetModel(value);
				}
				else
				{
					ResetModel();
				}
			}
		}

		public RectTransform rectTransform
		{
			get { return (RectTransform) transform; }
		}

		void IView.SetModel(object model)
		{
			SetModel((TModel) model);
		}

		private void ResetModel()
		{
			// Without a model this returns early, so repeated resets do nothing.
			if (!m_hasModel)
			{
				return;
			}
			
			WillModelReset();
			foreach (var view in m_childrens)
			{
				view.ResetModel();
			}

			UnlinkInternal();
			ChangeModelInternal(false, GetDefaultModel());
		}

		void IView.ResetModel()
		{
			ResetModel();
		}

		void IViewTreeElement.AddChild(IViewTreeElement view)
		{
			m_childrens.Add(view);
		}

		void IViewTreeElement.ResetModel()
		{
			ResetModel();
		}

		private void UpdateRender()
		{
			m_renderAtom.Update(false);
		}

		private void ChangeModelInternal(bool hasModel, TModel model)
		{
			// Detach only fires if a model was bound, and attach only if the new state has one; a
			// reset therefore detaches the old model but never attaches the default.
			if (m_hasModel)
			{
				var detach = this.m_model.value as IViewModel;
				if (detach != null)
				{
					detach.DidViewDetached();
				}
			}

			this.m_hasModel = hasModel;
			this.m_model.value = model;

			if (m_hasModel)
			{
				var attach = this.m_model.value as IViewModel;
				if (attach != null)
				{
					attach.DidViewAttached();
				}
			}
		}

		private void RenderAction()
		{
			using (m_renderScope.Enter(this))
			{
				// Cleared before Render so that only children registered during this render get
				// reset later.
				m_childrens.Clear();

				if (!m_hasModel)
				{
					Debug.LogError("RenderAction invoked on view " + GetType().Name + " without model");
					return;
				}

				Render();
			}
		}

		private void UnlinkInternal()
		{
			m_renderAtom.Unlink();
		}

		/// <summary>
		/// The default ignores the model and returns the current rect size; ScrollListView calls
		/// this on the prefab view.
		/// </summary>
		public virtual Vector2 CalcSize(TModel model)
		{
			return rectTransform.rect.size;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// Re-renders on re-enable only once a model and render reaction exist and the object
			// is active.
			if (m_hasModel && m_renderAtom != null && isActiveAndEnabled && gameObject.activeSelf)
			{
				UpdateRender();
			}
		}

		protected virtual void DidModelSet()
		{
		}

		protected virtual void WillModelUpdate(TModel newModel)
		{
		}

		protected virtual void WillModelReset()
		{
		}

		protected virtual void Render()
		{
		}

		protected virtual TModel GetDefaultModel()
		{
			return default(TModel);
		}

		public virtual Future Show()
		{
			if (m_animationDriver != null)
				return m_animationDriver.Show(this);
			return Future.Sync(() => gameObject.SetActive(true));
		}

		public virtual Future Hide()
		{
			if (m_animationDriver != null)
				return m_animationDriver.Hide(this);
			return Future.Sync(() => gameObject.SetActive(false));
		}

		private class ModelAtom : ValueAtom<TModel>
		{
			public TModel GetNoLinked()
			{
				Update(false);
				return m_value;
			}
			public ModelAtom() : base(default(TModel)) { }
		}
	}
}
