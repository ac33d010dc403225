/*
 * Adds a hover callback to Unity's event-system handler family, taking the same pointer data as
 * the other pointer events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IPointerHoverHandler : IEventSystemHandler
{
    void OnPointerHover(PointerEventData eventData);
}
