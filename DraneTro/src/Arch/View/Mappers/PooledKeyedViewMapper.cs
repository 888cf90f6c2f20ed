/*
 * Keyed mapper that builds each view through PooledViewMapperUtils from a prefab picked per model,
 * under a parent given by a selector, and hands removed views back to the same utility for
 * disposal. Models match only by non-null equal keys.
 */
using System;
using UnityEngine;

namespace DraneTro.Arch.View.Mappers
{
	public class PooledKeyedViewMapper : ViewMapperBase<IView<IHasKey>, IHasKey>
	{
		private readonly Func<IHasKey, IView<IHasKey>> m_prefabSelector;
		private readonly Func<Transform> m_parentSelector;
		private readonly bool m_worldPositionStays;

		/// <summary>
		/// Fixed-parent form: it wraps the transform in a selector that returns it on every call.
		/// </summary>
		public PooledKeyedViewMapper(Func<IHasKey, IView<IHasKey>> prefabSelector, Transform parent, bool worldPositionStays)
			: this(prefabSelector, () => parent, worldPositionStays)
		{
		}

		public PooledKeyedViewMapper(Func<IHasKey, IView<IHasKey>> prefabSelector, Func<Transform> parentSelector, bool worldPositionStays)
		{
			m_prefabSelector = prefabSelector;
			m_parentSelector = parentSelector;
			m_worldPositionStays = worldPositionStays;
		}

		protected override bool AreModelsEquals(ref IHasKey a, ref IHasKey b)
		{
			if (a.key == null || b.key == null)
				return false;
			return a.key == b.key;
		}

		protected override IView<IHasKey> OnAdded(IHasKey model)
		{
			// Passes the parent selector and the world-position flag with each new view.
			return PooledViewMapperUtils.Instantiate(model, m_prefabSelector, m_parentSelector, m_worldPositionStays);
		}

		protected override void OnRemoved(IView<IHasKey> view)
		{
			PooledViewMapperUtils.Destroy(view);
		}
	}
}
