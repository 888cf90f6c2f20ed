/*
 * Holds global render flags. FirstRenderScope sets FirstRender to true, and disposing the returned
 * scope restores the previous value, so scopes can nest.
 */
using System;

namespace DraneTro.Arch.View
{
	public static class ViewContext
	{
		public static bool FirstRender;
		public static int ChildIndex;

		public static IDisposable FirstRenderScope()
		{
			return new FirstRenderScopeStruct(0);
		}

		private struct FirstRenderScopeStruct : IDisposable
		{
			public FirstRenderScopeStruct(int unused)
			{
				m_old = FirstRender;
				FirstRender = true;
			}

			public void Dispose()
			{
				FirstRender = m_old;
			}

			private bool m_old;
		}
	}
}
