/*
 * Toggles another object's visibility when this element is clicked, and ignores presses that turn
 * into drags.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShowObjectOnClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler
{
    public GameObject showObject;
    private bool moved;
    private bool active = false;

    public void OnBeginDrag(PointerEventData eventData) {
        moved = true;
    }

    public void OnPointerDown(PointerEventData eventData) {
        moved = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // moved is cleared on each press and set once a drag begins, so only a press released
        // without dragging counts.
        if(!moved) {
            ToggleShowObject();
        }
    }

    private void ToggleShowObject() {
        active = !active;
        showObject.SetActive(active);
    }

    private void Start() {
        showObject.SetActive(active);
    }
}
