/*
 * Lays out a keyed collection as one vertical or horizontal column inside a ScrollRect and draws
 * only the items that reach the viewport. A reaction reruns on every scroll change: it measures
 * all items through BuildLayout, then stores in mutable atoms how many are scrolled past and how
 * many of the rest reach into view. Render reads those two counts and passes that window of models
 * to a pooled mapper, which places each view. When the model has a bottom sticky item lying below
 * the viewport, its view is moved under the list's own rect and pinned to its bottom edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Arch.View.Mappers;
using DraneTro.Arch.View.Resolvers;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Atom = DraneTro.Async.Atom;

namespace DraneTro.Arch.View.Lists
{
	[RequireComponent(typeof(ScrollRect))]
	public class ScrollListView : UIView<ICollectionViewModel>
	{
		public enum ScrollDirection
		{
			Vertical,
			Horizontal
		}

		public enum ChildrenAnchor
		{
			Inherit,
			Center,
			Stretch
		}

		[Header("Layout")] public RectOffset m_offset;
		[Tooltip("Spacing not implemented yet")] public float m_spacing;
		public ScrollDirection m_direction;
		public ChildrenAnchor m_childrenAnchor = ChildrenAnchor.Inherit;

		private Vector2 listSize
		{
			get { return rectTransform.rect.size; }
		}

		private ScrollRect m_scroll;
		private RectTransform m_content;
		private PooledKeyedViewMapper m_viewMapper;
		private ReactionAtom m_countersUpdater;
		/// <summary>
		/// Copied from m_direction in Awake and used by BuildLayout and the reaction;
		/// SetChildAnchor and FixPosition read m_direction itself, so changing m_direction after
		/// Awake affects only those two.
		/// </summary>
		private bool m_vertical;

		//inputs
		private IMutableAtom<int> m_hiddenCount = Atom.Value(0);
		private IMutableAtom<int> m_visibleCount = Atom.Value(0);
		private IMutableAtom<int> m_scrollValue = Atom.Value(0);
		private IMutableAtom<bool> m_sticked = Atom.Value(false);

		public ScrollRect scroll
		{
			get { return m_scroll; }
		}

		protected override void Awake()
		{
			base.Awake();

			m_scroll = GetComponent<ScrollRect>();
			m_vertical = m_direction == ScrollDirection.Vertical;
			m_content = m_scroll.content;
			m_scroll.onValueChanged.AddListener(OnScrollChanged);

			m_countersUpdater = Atom.Reaction(() =>
			{
				// The value is discarded; reading it only ties this reaction to scroll changes.
				m_scrollValue.Get();

				var layout = ViewPools.GetModelToRect();

				var models = model.items;

				BuildLayout(models, layout);

				float listSize;
				float offset;
				if (m_vertical)
				{
					listSize = this.listSize.y;
					// Scrolling toward later items raises y in vertical mode but lowers x in
					// horizontal mode, so x is negated to get a growing offset either way.
					offset = m_content.anchoredPosition.y;
				}
				else
				{
					listSize = this.listSize.x;
					offset = -m_content.anchoredPosition.x;
				}

				var hiddenCount = 0;
				var visibleCount = 0;
				foreach (var item in layout)
				{
					var size = item.Value.size;
					var position = item.Value.position;
					
					var itemSize = m_vertical ? size.y : size.x;
					var itemOffset = m_vertical ? position.y : position.x;
					
					// Example: offset 250, viewport 300, items 100 tall starting at 0. Items at 0
					// and 100 end by 200, so both are hidden. Items at 0 through 500 start before
					// 550, so six are visible. An item ending exactly at the offset is not hidden.
					if (offset > itemOffset + itemSize)
					{
						hiddenCount++;
					}
					if (itemOffset < offset + listSize)
					{
						visibleCount++;
					}
				}

				m_hiddenCount.value = hiddenCount;
				// Every hidden item also starts before the viewport's end, so subtracting leaves
				// the window length: 6 - 2 = 4 in the example above.
				m_visibleCount.value = visibleCount - hiddenCount;


				var stickyModel = model as IWithStickyItem;
				if (stickyModel != null && stickyModel.stickyPosition == StickPosition.Bottom)
				{
					var stickyModelValue = models.FirstOrDefault(o => o.key == stickyModel.stickyItemKey);
					if (stickyModelValue != null)
					{
						var item = layout[stickyModelValue];

						// This gives the item's bottom relative to the viewport top; a value
						// beyond the rect's height means the item sits below the view. Example:
						// max 900, scroll 200, height 600 gives 700 > 600, so it is stuck.
						var stickyHeight = item.max.y - m_scrollValue.value;

						m_sticked.value = rectTransform.rect.size.y < stickyHeight;
					}
					else
					{
						m_sticked.value = false;
					}
				}
				else
				{
					m_sticked.value = false;
				}

				ViewPools.Recycle(layout);
			});
		}

		private void OnScrollChanged(Vector2 value)
		{
			var anchoredPosition = m_content.anchoredPosition;
			m_scrollValue.value = (int) (m_vertical ? anchoredPosition.y : anchoredPosition.x);
		}

		protected override void DidModelSet()
		{
			base.DidModelSet();

			m_scroll.horizontalNormalizedPosition = 0;
			m_scroll.verticalNormalizedPosition = 1;

			// Created once and reused across models; the lambda reads model at call time, so it
			// resolves prefabs for the current model.
			if (m_viewMapper == null)
				m_viewMapper = new PooledKeyedViewMapper(it => ResolveViewInternal(model, it), m_content, false);

			m_countersUpdater.Update(false);
		}

		protected override void WillModelReset()
		{
			base.WillModelReset();
			m_countersUpdater.Unlink();
		}

		protected override void Render()
		{
			base.Render();

			var models = model.items;

			var hiddenCount = m_hiddenCount.value;
			var visibleCount = m_visibleCount.value;

			var layout = ViewPools.GetModelToRect();
			var contentSize = BuildLayout(models, layout);

			try
			{
				Action<IView<IHasKey>, IHasKey> DrawItem = (itemView, itemModel) =>
				{
					if (itemView.rectTransform.parent != m_content)
						itemView.rectTransform.SetParent(m_content, false);
					SetChildAnchor(itemView.rectTransform);

					var coord = layout[itemModel];
					itemView.rectTransform.anchoredPosition =
						FixPosition(coord.position, itemView.rectTransform.pivot, coord.size);
				};

				m_viewMapper.BeginRender();

				if (m_sticked.value)
				{
					var stickyModel = model as IWithStickyItem;
					var stickyItemKey = stickyModel != null ? stickyModel.stickyItemKey : null;
					
					var index = Array.FindIndex(models, o => o.key == stickyItemKey);

					var stickyModelValue = models[index];

					m_viewMapper.RenderItems(models, hiddenCount, index - hiddenCount, DrawItem);

					if (index < visibleCount - 1)
					{
						m_viewMapper.RenderItems(models, index + 1, visibleCount - index, DrawItem);
					}

					var renderItem = m_viewMapper.RenderItem(stickyModelValue);
					SetChildAnchor(renderItem.rectTransform);
					// Placing it under the list's rect rather than the content keeps it fixed
					// while the content scrolls; DrawItem moves it back when it is drawn normally.
					renderItem.rectTransform.SetParent(rectTransform, false);


					var coord = layout[stickyModelValue];
					// Aligns the item's bottom with the rect's bottom: height 600 and item 80 give
					// y 520, which FixPosition turns into -520.
					coord.y = rectTransform.rect.height - coord.height;

					renderItem.rectTransform.anchoredPosition =
						FixPosition(coord.position, renderItem.rectTransform.pivot, coord.size);
				}
				else
				{
					m_viewMapper.RenderItems(models, hiddenCount, visibleCount, DrawItem);
				}
			}
			finally
			{
				m_viewMapper.EndRender();
			}

			m_content.sizeDelta = contentSize;
			ViewPools.Recycle(layout);
		}

		/// <summary>
		/// Stacks item sizes from CalcSize along the axis, starting at the top or left padding, and
		/// returns the content size with the cross axis unchanged. Every item gets a rect, but when
		/// the model has a scrollable count only the first items of that count add to the length.
		/// Example: padding 10 and 10, three items 50 tall, count 2: rects at 10, 60 and 110, and
		/// height 10 + 100 + 10 = 120.
		/// </summary>
		private Vector2 BuildLayout(IHasKey[] models, Dictionary<IHasKey, Rect> coords)
		{
			float offset = m_vertical ? m_offset.top : m_offset.left;

			var scrollable = model as IWithScrollableItemsCount;
			var scrollableCount = scrollable?.scrollableItemsCount;

			float origin = m_vertical ? m_offset.top : m_offset.left;
			var dir = m_vertical ? Vector2.up : Vector2.right;

			for (int i = 0; i < models.Length; i++)
			{
				var itemSize = CalcSize(model, models[i]);
				var size = m_vertical ? itemSize.y : itemSize.x;

				coords.Add(models[i], new Rect(dir * origin, itemSize));
				origin += size;

				if (!scrollableCount.HasValue || i < scrollableCount.Value)
					offset += size;
			}

			var contentSize = m_content.sizeDelta;
			if (m_vertical)
			{
				contentSize.y = offset + m_offset.bottom;
			}
			else
			{
				contentSize.x = offset + m_offset.right;
			}

			return contentSize;
		}

		/// <summary>
		/// Inherit keeps stretched cross-axis anchors and centres any others; the scroll-axis
		/// anchor is always pinned to the top (vertical) or the left (horizontal).
		/// </summary>
		protected void SetChildAnchor(RectTransform rect)
		{
			var min = m_vertical ? rect.anchorMin.x : rect.anchorMin.y;
			var max = m_vertical ? rect.anchorMax.x : rect.anchorMax.y;

			switch (m_childrenAnchor)
			{
				case ChildrenAnchor.Inherit:
				{
					if (!RectTools.IsStretchAnchors(min, max))
					{
						RectTools.SetCenterAnchors(out min, out max);
					}

					break;
				}
				case ChildrenAnchor.Center:
				{
					RectTools.SetCenterAnchors(out min, out max);
					break;
				}
				case ChildrenAnchor.Stretch:
				{
					RectTools.SetStretchAnchors(out min, out max);
					break;
				}
			}

			if (m_direction == ScrollDirection.Vertical)
			{
				rect.anchorMin = new Vector2(min, 1f);
				rect.anchorMax = new Vector2(max, 1f);
			}
			else
			{
				rect.anchorMin = new Vector2(0f, min);
				rect.anchorMax = new Vector2(0f, max);
			}
		}

		private Vector2 FixPosition(Vector2 position, Vector2 pivot, Vector2 size)
		{
			// Layout rects grow downward with positive y, but anchored positions grow upward, so y
			// is negated before the corner position is converted.
			position.y = -position.y;

			if (m_direction == ScrollDirection.Vertical)
			{
				return RectTools.CornerPositionToAnchored(position, pivot, size, RectTools.Corner.TopCenter);
			}
			else
			{
				return RectTools.CornerPositionToAnchored(position, pivot, size, RectTools.Corner.MiddleLeft);
			}
		}

		private static IView<IHasKey> ResolveViewInternal(ICollectionViewModel containerModel, IHasKey itemModel)
		{
			return ViewLoader.Load(itemModel, containerModel.resolver);
		}
		
		/// <summary>
		/// Measures with the cached prefab view that ViewLoader returns, so no instance is created
		/// only to get a size.
		/// </summary>
		private static Vector2 CalcSize(ICollectionViewModel containerModel, IHasKey itemModel)
		{
			var view = ResolveViewInternal(containerModel, itemModel);
			return view.CalcSize(itemModel);
		}
	}
}
