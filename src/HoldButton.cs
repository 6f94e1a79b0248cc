/*
 * Tracks whether a UI element is being held down, for code that polls IsPressed each frame instead
 * of using click events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HoldButton : MonoBehaviour, IPointerDownHandler,IPointerUpHandler,IPointerExitHandler
{

    private bool isPressed;

    public bool IsPressed { get { return isPressed; } }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;
    }

    /// <summary>
    /// Leaving the element counts as release, so dragging off it ends the hold even while the
    /// pointer stays down.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        isPressed = false;
    }
}
