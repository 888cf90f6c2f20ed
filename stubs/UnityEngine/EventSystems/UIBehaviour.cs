// Stand-in for the Unity engine (UIBehaviour, IPointerClickHandler, PointerEventData): StandIn.Host.Click calls OnPointerClick.
namespace UnityEngine.EventSystems;

public abstract class UIBehaviour : MonoBehaviour
{
    protected virtual void Awake() { }
    protected virtual void OnEnable() { }
    protected virtual void Start() { }
    protected virtual void OnDisable() { }
    protected virtual void OnDestroy() { }

    public virtual bool IsActive() => isActiveAndEnabled;
}

public interface IPointerClickHandler
{
    void OnPointerClick(PointerEventData eventData);
}

public class PointerEventData
{
    public Vector2 position { get; set; }
}
