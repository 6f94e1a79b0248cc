/*
 * Lets a HUD control be dragged around the screen during layout editing. Init must be called
 * first; it turns on the child "OutlineImage", caches the RectTransform and records the screen
 * size. While dragging, the outline's centre is filled, and the fill is cleared when the drag
 * ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DraggableButton : MonoBehaviour, IDragHandler, IEndDragHandler
{
    private RectTransform rect;
    private Image outline;
    /// <summary>
    /// Screen size is captured by Init and not updated on resize.
    /// </summary>
    private Vector2 maxScreen;

    public void Init()
    {
        var hightlight = transform.Find("OutlineImage").gameObject;
        hightlight.SetActive(true);
        outline = hightlight.GetComponent<Image>();
        rect = GetComponent<RectTransform>();
        maxScreen = new Vector2(Screen.width, Screen.height);
    }
    public void OnDrag(PointerEventData eventData)
    {
        // The pointer's movement is applied to the anchored position in one step.
        rect.anchoredPosition += new Vector2(eventData.delta.x, eventData.delta.y);
        // The world position is then clamped to the rectangle from zero to the recorded screen
        // size, so a control cannot be dragged off-screen.
        rect.position = ClampVector(rect.position, Vector2.zero, maxScreen);
        outline.fillCenter = true;
    }

    private Vector2 ClampVector(Vector2 v1, Vector2 vMin, Vector2 vMax)
    {
        v1.x = Mathf.Clamp(v1.x, vMin.x, vMax.x);
        v1.y = Mathf.Clamp(v1.y, vMin.y, vMax.y);
        return v1;
    }
    
    public void OnEndDrag(PointerEventData eventData)
    {
        outline.fillCenter = false;
    }
}
