/*
 * Moves a UI element with the pointer by adding each drag event's screen delta to its anchored
 * position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Dragable : MonoBehaviour, IDragHandler
{
    private RectTransform rectTransform;

    public void OnDrag(PointerEventData eventData)
    {
        rectTransform.anchoredPosition += eventData.delta;
    }

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }
}
