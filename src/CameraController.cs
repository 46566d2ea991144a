/*
 * Each frame, eases the main camera toward a point 10 units behind the player. It moves the
 * background in steps of 8 world units so that the background stays under the camera.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    Vector3 lastPosition;

    public PlayerActor Player;

    public GameObject Background;

    void Update()
    {
        Camera.main.transform.position = Vector3.Lerp(
            Camera.main.transform.position, 
            Player.transform.position + Vector3.back * 10, 
            Time.deltaTime * 2);

        // Example: a camera at x=13 gives 13/8=1.625, which rounds to 2, so the background sits at
        // x=16; it moves only when the rounded step changes.
        var approx = Camera.main.transform.position / 8f;
        var newPos = new Vector3(
            Mathf.RoundToInt(approx.x), 
            Mathf.RoundToInt(approx.y), 
            0);

        if (lastPosition != newPos)
        {
            lastPosition = newPos;
            Background.transform.position = new Vector3(newPos.x * 8, newPos.y * 8, 0);
        }

    }
}
