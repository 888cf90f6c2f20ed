// Stand-in for the Unity engine's TextMesh Pro (TMP_Text, TextMeshProUGUI): keeps the text.
using UnityEngine.UI;
using UnityEngine;

namespace TMPro;

public abstract class TMP_Text : MaskableGraphic
{
    [field: SerializeField] public virtual string text { get; set; } = "";

    internal override string shownText => text;
}

public class TextMeshProUGUI : TMP_Text
{
}
