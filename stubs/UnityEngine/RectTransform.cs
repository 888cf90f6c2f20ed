// Stand-in for the Unity engine (UnityEngine.RectTransform): anchoredPosition is localPosition's x and y; no layout pass.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);

        RectTransform() { }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }

        /// <summary>
        /// Anchors are centred, so a rect is its sizeDelta; a root canvas is the screen.
        /// </summary>
        public Rect rect => parent == null && GetComponent<Canvas>() != null ? new Rect(Screen.width, Screen.height) : new Rect(m_SizeDelta.x, m_SizeDelta.y);
    }
}
