// Stand-in for the Unity engine (Selectable, Button): interactable unless a CanvasGroup above says no; a click invokes onClick.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Selectable : UIBehaviour
{
    [field: SerializeField] public bool interactable { get; set; } = true;

    public virtual bool IsInteractable() => interactable && CanvasGroup.Allows(transform, false);
}

public class Button : Selectable, IPointerClickHandler
{
    [Serializable]
    public class ButtonClickedEvent : UnityEvent { }

    [field: SerializeField] public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (IsActive() && IsInteractable()) onClick.Invoke();
    }
}
