/*
 * Maps keyed models to views through create and remove callbacks, both required at construction.
 * An old and a new model match only when both keys are non-null and equal.
 */
using System;

namespace DraneTro.Arch.View.Mappers
{
	public class KeyedViewMapper : ViewMapperBase<IView<IHasKey>, IHasKey>
	{
		public delegate IView<IHasKey> ItemAdded(IHasKey model);
		public delegate void ItemRemoved(IView<IHasKey> view);

		private readonly ItemAdded m_onAdded;
		private readonly ItemRemoved m_onRemoved;

		public KeyedViewMapper(ItemAdded onAdded, ItemRemoved onRemoved)
		{
			if (onAdded == null)
				throw new ArgumentNullException("onAdded");

			if (onRemoved == null)
				throw new ArgumentNullException("onRemoved");

			m_onAdded = onAdded;
			m_onRemoved = onRemoved;
		}

		/// <summary>
		/// A null key matches nothing, not even another null key.
		/// </summary>
		protected override bool AreModelsEquals(ref IHasKey a, ref IHasKey b)
		{
			if (a.key == null || b.key == null)
				return false;
			return a.key == b.key;
		}

		protected override IView<IHasKey> OnAdded(IHasKey model)
		{
			return m_onAdded(model);
		}

		protected override void OnRemoved(IView<IHasKey> view)
		{
			m_onRemoved(view);
		}
	}
}
