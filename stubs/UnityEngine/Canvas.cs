// Stand-in for the Unity engine (Canvas, CanvasGroup): a UI root and group flags; nothing is drawn.
namespace UnityEngine;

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
    [field: SerializeField] public bool interactable { get; set; } = true;
    [field: SerializeField] public bool blocksRaycasts { get; set; } = true;
    [field: SerializeField] public bool ignoreParentGroups { get; set; }

    // Whether the groups above t let it be used (and, with raycast, clicked).
    internal static bool Allows(Transform t, bool raycast)
    {
        for (; t != null; t = t.parent)
            foreach (var g in t.GetComponents<CanvasGroup>())
            {
                if (!g.enabled) continue;
                if (!g.interactable || raycast && !g.blocksRaycasts) return false;
                if (g.ignoreParentGroups) return true;
            }
        return true;
    }
}
