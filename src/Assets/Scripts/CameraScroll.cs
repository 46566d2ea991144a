/*
 * Scrolls the camera over the map with arrow keys, a screen-edge mouse margin and middle-button
 * dragging. It can also center the view on a point. Every shift goes through Move, which drops it
 * if the visible rectangle would leave the map's BoxCollider2D bounds. Start must find the object
 * named "Map" before any movement can run.
 */
using UnityEngine;

namespace Assets.Scripts
{
    public class CameraScroll : MonoBehaviour
    {
        private Camera _camera;
        private BoxCollider2D _mapBoxCollider;

        /// <summary>
        /// Arrow and border speeds are world units per second, because the Move helpers multiply
        /// them by Time.deltaTime; DragSpeed scales the per-frame mouse axis delta instead.
        /// </summary>
        public float ArrowsScrollSpeed = 20.0f;
        public float DragSpeed = 0.225f;
        public float MouseScrollSpeed = 10.0f;
        /// <summary>
        /// Width of the screen-edge band in pixels that triggers border scrolling.
        /// </summary>
        public float ScrollMargin = 10.0f;

        public void CenterTo(Vector2 center)
        {
            // Finds the world point now at screen center, so the shift moves the target point
            // there; if that shift would cross the map edge, the camera does not move at all.
            Vector3 currentCenter = _camera.ScreenToWorldPoint(new Vector3(Screen.width / 2.0f, Screen.height / 2.0f));
            Vector3 deltaShift = new Vector3(center.x, center.y) - currentCenter;
            Move(new Vector3(deltaShift.x, deltaShift.y, 0));
        }

        public void LeftCenterTo(Vector2 center)
        {
            // Uses a quarter of the screen width, so the target ends up in the left part of the
            // view instead of the middle.
            Vector3 currentCenter = _camera.ScreenToWorldPoint(new Vector3(Screen.width / 4.0f, Screen.height / 2.0f));
            Vector3 deltaShift = new Vector3(center.x, center.y) - currentCenter;
            Move(new Vector3(deltaShift.x, deltaShift.y, 0));
        }

        private void ArrowsMove()
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                MoveLeft(ArrowsScrollSpeed);
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                MoveRight(ArrowsScrollSpeed);
            }
            if (Input.GetKey(KeyCode.UpArrow))
            {
                MoveUp(ArrowsScrollSpeed);
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                MoveDown(ArrowsScrollSpeed);
            }
        }

        private bool CanMove(Vector3 shift)
        {
            // Shifts the world positions of the bottom-left and top-right screen corners by the
            // proposed move.
            Vector3 min = _camera.ScreenToWorldPoint(new Vector3()) + shift;
            Vector3 max = _camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height)) + shift;

            // Both corners must stay strictly inside the map bounds. A move that would cross the
            // edge is rejected, not clamped, so the camera can stop a little short of the edge.
            return min.x > _mapBoxCollider.bounds.min.x &&
                   min.y > _mapBoxCollider.bounds.min.y &&
                   max.x < _mapBoxCollider.bounds.max.x &&
                   max.y < _mapBoxCollider.bounds.max.y;
        }

        private void MiddleMouseMove()
        {
            if (Input.GetMouseButton(2))
            {
                // The axis deltas are negated so the map follows the drag, like grabbing and
                // pulling it.
                Move(new Vector3(Input.GetAxis("Mouse X") * -DragSpeed, Input.GetAxis("Mouse Y") * -DragSpeed, 0));
            }
        }

        private void MouseAtBorderMove()
        {
            float mouseX = Input.mousePosition.x;
            float mouseY = Input.mousePosition.y;
            // Ignores the cursor when it is outside the game window, so the view does not scroll
            // while the mouse is elsewhere.
            if (mouseX < 0.0f || mouseX > Screen.width ||
                mouseY < 0.0f || mouseY > Screen.height)
            {
                return;
            }

            // With a 1920-pixel width and a margin of 10, x below 10 scrolls left and x of 1910 or
            // more scrolls right; a corner scrolls on both axes.
            if (mouseX < ScrollMargin)
            {
                MoveLeft(MouseScrollSpeed);
            }
            if (mouseX >= Screen.width - ScrollMargin)
            {
                MoveRight(MouseScrollSpeed);
            }
            if (mouseY < ScrollMargin)
            {
                MoveDown(MouseScrollSpeed);
            }
            if (mouseY >= Screen.height - ScrollMargin)
            {
                MoveUp(MouseScrollSpeed);
            }
        }

        private void Move(Vector3 shift)
        {
            if (CanMove(shift))
            {
                transform.Translate(shift);
            }
        }

        private void MoveDown(float scrollSpeed)
        {
            // Scaling by deltaTime keeps the scroll speed the same at any frame rate.
            Move(Vector3.down * scrollSpeed * Time.deltaTime);
        }

        private void MoveLeft(float scrollSpeed)
        {
            Move(Vector3.left * scrollSpeed * Time.deltaTime);
        }

        private void MoveRight(float scrollSpeed)
        {
            Move(Vector3.right * scrollSpeed * Time.deltaTime);
        }

        private void MoveUp(float scrollSpeed)
        {
            Move(Vector3.up * scrollSpeed * Time.deltaTime);
        }

        private void Start()
        {
            _camera = gameObject.GetComponent<Camera>();
            GameObject map = GameObject.Find("Map");
            // Bounds come from the collider on the object named "Map"; CanMove needs it on every
            // call.
            _mapBoxCollider = map.GetComponent<BoxCollider2D>();
        }

        private void Update()
        {
            // All three inputs are applied in the same frame and add up; each shift is
            // bounds-checked on its own.
            MouseAtBorderMove();
            ArrowsMove();
            MiddleMouseMove();
        }
    }
}
