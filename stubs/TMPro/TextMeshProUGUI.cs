// Stand-in for the Unity engine's TextMesh Pro (TextMeshProUGUI): keeps the text; the game only imports the namespace.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Text
    {
    }
}
