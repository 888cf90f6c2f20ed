/*
 * Mapper for struct models that builds each view through PooledViewMapperUtils from a prefab
 * picked per model, under a parent given by a selector, and hands removed views back to that
 * utility. Models match by value equality.
 */
using System;
using UnityEngine;

namespace DraneTro.Arch.View.Mappers
{
	public class PooledStructViewMapper<TView, TViewModel> : ViewMapperBase<TView, TViewModel> where TView : IView<TViewModel> where TViewModel : struct
	{
		private readonly Func<TViewModel, TView> m_prefabSelector;
		private readonly Func<Transform> m_parentSelector;
		private readonly bool m_worldPositionStays;

		/// <summary>
		/// Fixed-parent form: it wraps the transform in a selector that returns it every time.
		/// </summary>
		public PooledStructViewMapper(Func<TViewModel, TView> prefabSelector, Transform parent, bool worldPositionStays)
			: this(prefabSelector, () => parent, worldPositionStays)
		{
		}

		public PooledStructViewMapper(Func<TViewModel, TView> prefabSelector, Func<Transform> parentSelector, bool worldPositionStays)
		{
			m_prefabSelector = prefabSelector;
			m_parentSelector = parentSelector;
			m_worldPositionStays = worldPositionStays;
		}

		/// <summary>
		/// For a struct without its own Equals override, this uses ValueType's field-by-field
		/// comparison and boxes b.
		/// </summary>
		protected override bool AreModelsEquals(ref TViewModel a, ref TViewModel b)
		{
			return a.Equals(b);
		}

		protected override TView OnAdded(TViewModel model)
		{
			return PooledViewMapperUtils.Instantiate(model, m_prefabSelector, m_parentSelector, m_worldPositionStays);
		}

		protected override void OnRemoved(TView view)
		{
			PooledViewMapperUtils.Destroy(view);
		}
	}
}
