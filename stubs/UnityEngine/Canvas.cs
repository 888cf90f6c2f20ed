// Stand-in for the Unity engine (Canvas, CanvasGroup): a UI root and group flags; nothing is drawn.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Canvas rootCanvas
        {
            get
            {
                Canvas top = null;
                for (var t = transform; t != null; t = t.parent) top = t.GetComponent<Canvas>() ?? top;
                return top;
            }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [field: SerializeField] public float alpha { get; set; } = 1;
    }
}
