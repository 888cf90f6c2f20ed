/*
 * Links a view into the tree being rendered and restores the render context around its renders.
 * Register adds the view as a child of UIView.currentElement and saves ViewContext's FirstRender
 * and ChildIndex. Enter makes the view current and applies those saved values, keeping the
 * previous ones, which Dispose puts back. Dispose clears the saved FirstRender, so only the first
 * render after Register sees it set.
 */
using System;

namespace DraneTro.Arch.View
{
	public class ViewRenderScope
	{
		private Scope m_scope = new Scope();

		public void Register(IViewTreeElement self)
		{
			m_scope.Link(self);
		}

		public IDisposable Enter(IViewTreeElement self)
		{
			m_scope.Enter(self);
			return m_scope;
		}

		private class Scope : IDisposable
		{
			private bool linkedFirstRender;
			private int linkedChildIndex;

			private IViewTreeElement prevElement;
			private bool prevFirstRender;
			private int prevChildIndex;

			public void Link(IViewTreeElement self)
			{
				if (UIView.currentElement != null)
					UIView.currentElement.AddChild(self);

				linkedFirstRender = ViewContext.FirstRender;
				linkedChildIndex = ViewContext.ChildIndex;
			}

			public void Enter(IViewTreeElement self)
			{
				prevElement = UIView.currentElement;
				UIView.currentElement = self;

				prevFirstRender = ViewContext.FirstRender;
				prevChildIndex = ViewContext.ChildIndex;

				ViewContext.FirstRender = linkedFirstRender;
				ViewContext.ChildIndex = linkedChildIndex;
			}

			public void Dispose()
			{
				linkedFirstRender = false;

				ViewContext.FirstRender = prevFirstRender;
				ViewContext.ChildIndex = prevChildIndex;
				UIView.currentElement = prevElement;
			}
		}
	}
}
