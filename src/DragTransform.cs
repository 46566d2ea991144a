using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Follows the mouse while dragging is true; only the release handlers change that flag here.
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
    {}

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
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        dragging = false;
    }
}
