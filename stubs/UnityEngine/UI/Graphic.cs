// Stand-in for the Unity engine (UI Graphic, MaskableGraphic, Text, Image, RawImage, Mask): state only, nothing drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public abstract class Graphic : UIBehaviour
{
    [field: SerializeField] public virtual Color color { get; set; } = Color.white;

    public RectTransform rectTransform => (RectTransform)transform;

    internal virtual string shownText => null;
}

public abstract class MaskableGraphic : Graphic { }

public class Text : MaskableGraphic
{
    [field: SerializeField] public virtual string text { get; set; } = "";
    [field: SerializeField] public int fontSize { get; set; } = 14;

    internal override string shownText => text;
}

public class Image : MaskableGraphic
{
    [SerializeField] float m_FillAmount = 1;

    [field: SerializeField] public Sprite sprite { get; set; }

    public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

    public void SetNativeSize() { }
}

public class RawImage : MaskableGraphic
{
    [field: SerializeField] public Texture texture { get; set; }
}

public class Mask : UIBehaviour
{
    [field: SerializeField] public bool showMaskGraphic { get; set; } = true;
}
