// Stand-in for the Unity engine (UI Text): state only, nothing drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : UIBehaviour
    {
        [field: SerializeField] public virtual string text { get; set; } = "";
    }
}
