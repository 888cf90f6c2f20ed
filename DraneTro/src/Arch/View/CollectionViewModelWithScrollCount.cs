/*
 * Extends CollectionViewModel with a count of scrollable items read from an injected atom, so a
 * list view can let only the leading items count toward its content length.
 */
using DraneTro.Arch.View.Mappers;
using DraneTro.Async;

namespace DraneTro.Arch.View
{
	public class CollectionViewModelWithScrollCount : CollectionViewModel, IWithScrollableItemsCount
	{
		public int scrollableItemsCount
		{
			get { return m_scrollableItemCount.value; }
		}

		public CollectionViewModelWithScrollCount(AtomPull<IHasKey[]> items, IAtom<int> scrollableItemsCount, IViewResolver resolver = null) : base(items, resolver)
		{
			m_scrollableItemCount = scrollableItemsCount;
		}

		private readonly IAtom<int> m_scrollableItemCount;
	}
}
