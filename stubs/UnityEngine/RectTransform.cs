// Stand-in for the Unity engine (UnityEngine.RectTransform): anchoredPosition is localPosition's x and y; no layout pass.
namespace UnityEngine;

public sealed class RectTransform : Transform
{
    [SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
    [SerializeField] Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
    [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
    [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

    RectTransform() { }

    public Vector2 anchoredPosition
    {
        get => localPosition;
        set => localPosition = new Vector3(value.x, value.y, localPosition.z);
    }

    static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);

    public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
    public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
    public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
    public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }

    // A stretched rect takes its share of the parent's size; a root canvas is the screen.
    public Rect rect
    {
        get
        {
            var p = parent as RectTransform;
            var size = p == null && GetComponent<Canvas>() != null ? new Vector2(Screen.width, Screen.height)
                : Scale(m_AnchorMax - m_AnchorMin, p != null ? p.rect.size : new Vector2(Screen.width, Screen.height)) + m_SizeDelta;
            return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
        }
    }
}
