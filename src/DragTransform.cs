using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Follows the mouse while dragging is true; the press handlers start it and the release handlers end it.
/// </summary>
public class DragTransform : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    private bool dragging;
    private float distance;

    private void OnMouseEnter()
    {}

    private void OnMouseExit()
    {}

    private void OnMouseDown()
    {
        dragging = true;
    }

    private void OnMouseUp()
    {
        dragging = false;
    }

    private void Update()
    {
        if (dragging)
        {
            // The position is set in screen pixels, so this fits objects placed in screen space
            // such as UI.
            transform.position = Input.mousePosition;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        dragging = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        dragging = false;
    }
}
