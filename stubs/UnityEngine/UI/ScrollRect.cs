// Stand-in for the Unity engine (UnityEngine.UI.ScrollRect): normalized positions move the content (top-left pivot
// layout, as Unity's vertical lists use); any move of the content raises onValueChanged.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        Vector2 m_last;

        [field: SerializeField] public RectTransform content { get; set; }
        [field: SerializeField] public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public float verticalNormalizedPosition { get => GetPosition(1); set => SetPosition(1, value); }

        /// <summary>
        /// The ScrollRect's own rect is always the view here and content scale is ignored; Unity
        /// measures content bounds against the viewport when one is set.
        /// </summary>
        float Hidden(int axis) => content.rect.size[axis] - ((RectTransform)transform).rect.size[axis];

        float GetPosition(int axis)
        {
            if (content == null) return 0;
            float hidden = Hidden(axis), p = content.anchoredPosition[axis];
            if (hidden <= 0) return axis;
            return axis == 0 ? -p / hidden : 1 - p / hidden;
        }

        void SetPosition(int axis, float value)
        {
            if (content == null) return;
            float hidden = Math.Max(0, Hidden(axis));
            var p = content.anchoredPosition;
            p[axis] = axis == 0 ? -value * hidden : (1 - value) * hidden;
            content.anchoredPosition = p;
            Notify();
        }

        void Notify()
        {
            if (content == null || content.anchoredPosition == m_last) return;
            m_last = content.anchoredPosition;
            onValueChanged.Invoke(new Vector2(GetPosition(0), GetPosition(1)));
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (content != null) m_last = content.anchoredPosition;
        }

        protected virtual void LateUpdate() => Notify();
    }
}
