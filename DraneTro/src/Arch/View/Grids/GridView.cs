/*
 * Lays out a collection's item views in rows that wrap like text. Items go left to right until the
 * next one would pass the padded width, and then a new row starts below. Each row is aligned left,
 * right or center, and its height is that of its tallest item. Render places the views and sets
 * the container height, while CalcSize runs the same packing to measure without placing. Item
 * sizes come from loading each item's view.
 */
using UnityEngine;
using DraneTro.Arch.View.Mappers;
using DraneTro.Arch.View.Resolvers;

namespace DraneTro.Arch.View.Grids {
    public class GridView : UIView<ICollectionViewModel> {
        public RectOffset m_offset;
        public Vector2 m_space;
        public HorizontalAlignment m_horizontalAlignment;

        PooledKeyedViewMapper m_viewMapper;

        protected override void DidModelSet() {
            base.DidModelSet();

            // Created once; later models reuse the same pooled mapper.
            if (m_viewMapper == null)
                m_viewMapper = new PooledKeyedViewMapper(it => ResolveItemView(model, it), rectTransform);
        }

        protected override void Render() {
            base.Render();
            var items = model.items;
            int maxWidth = (int)rectTransform.rect.size.x - m_offset.horizontal;
            // Counts callbacks, so it equals the current item's index only if the mapper calls
            // back once per item in array order.
            int startIndex = 0;
            float x = 0, y = m_offset.top;
            float? height = null;
            m_viewMapper.Render(items, (itemView, itemModel) => {
                var itemSize = CalcItemSize(model, itemModel);

                // A row starts at the first item or when this item would overflow, and the
                // lookahead from it finds the row's width and tallest height. With left alignment,
                // no padding, width 100, spacing 10 and items 40 wide, the lookahead gives
                // 40+10+40=90. The third item does not fit, and when it arrives x is 100, so it
                // starts a new row.
                if (height == null || x + itemSize.x > maxWidth) {
                    float h = itemSize.y;
                    float w = itemSize.x;
                    for (int i = startIndex + 1; i < items.Length; i++) {
                        var size = CalcItemSize(model, items[i]);
                        float nx = size.x + m_space.x;
                        if (w + nx <= maxWidth) {
                            h = Mathf.Max(h, size.y);
                            w += nx;
                        } else {
                            break;
                        }
                    }
                    if (height != null) y += (float)height + m_space.y;
                    height = h;
                    float alignOffset = m_horizontalAlignment == HorizontalAlignment.Left ? 0 :
                                        m_horizontalAlignment == HorizontalAlignment.Right ? 1 : 0.5f;
                    // The alignment factor is 0 for left, 1 for right and 0.5 for anything else.
                    // For center with maxWidth 100 and w 90, x starts at 5 plus the left padding.
                    x = (maxWidth - w) * alignOffset + m_offset.left;
                }
                // y grows downward while anchored positions grow upward, hence the negation under
                // top-left anchors.
                Vector2 position = new Vector2(x, -y);
                Vector2 pivot = itemView.rectTransform.pivot;
                itemView.rectTransform.anchorMin = itemView.rectTransform.anchorMax = new Vector2(0, 1);
                itemView.rectTransform.anchoredPosition = RectTools.CornerPositionToAnchored(position, pivot, itemSize, RectTools.Corner.TopLeft);
                startIndex += 1;
                x += itemSize.x + m_space.x;
            });
            var sizeDelta = rectTransform.sizeDelta;
            // With no items, height stays null, giving top plus bottom padding.
            sizeDelta.y = y + height.GetValueOrDefault() + m_offset.bottom;
            rectTransform.sizeDelta = sizeDelta;
        }

        public override Vector2 CalcSize(ICollectionViewModel model) {
            float width = rectTransform.rect.size.x;
            float height = 0f;
            float maxRowWidth = rectTransform.rect.size.x - m_offset.horizontal;

            var items = model.items;
            if (items.Length == 0)
                return new Vector2(width, m_offset.vertical);

            var size = CalcItemSize(model, items[0]);

            float rowHeight = size.y;
            float rowWidth = size.x;

            for (int i = 1; i < items.Length; i++) {
                size = CalcItemSize(model, items[i]);
                if (rowWidth + size.x + m_space.x <= maxRowWidth) {
                    rowWidth += size.x + m_space.x;
                    rowHeight = Mathf.Max(rowHeight, size.y);
                } else {
                    // An item that does not fit closes the current row, adding its height and the
                    // vertical spacing. Items 20 high in rows of two and one, with spacing 5, give
                    // 20+5+20 plus padding.
                    height += rowHeight + m_space.y;
                    rowWidth = size.x;
                    rowHeight = size.y;
                }
            }
            height += rowHeight + m_offset.vertical;

            return new Vector2(width, height);
        }

        static Vector2 CalcItemSize(ICollectionViewModel containerModel, IHasKey itemModel) {
            var itemView = ResolveItemView(containerModel, itemModel);
            return itemView.CalcSize(itemModel);
        }

        static IView<IHasKey> ResolveItemView(ICollectionViewModel containerModel, IHasKey itemModel) {
            return ViewLoader.Load(itemModel, containerModel.resolver);
        }
    }
}
