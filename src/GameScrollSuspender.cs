/*
 * Pauses game time while the user drags this UI element and restores normal speed when the drag
 * ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameScrollSuspender : MonoBehaviour, IBeginDragHandler, IEndDragHandler {

    public void OnBeginDrag(PointerEventData eventData)
    {
        Time.timeScale = 0f;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Restores normal time if the element is disabled during a drag, because OnEndDrag may then
    /// never be called.
    /// </summary>
    private void OnDisable()
    {
        Time.timeScale = 1f;
    }

}
