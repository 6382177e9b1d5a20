/*
 * Projects this object into the camera's viewport each frame and, when it is off screen, pulls
 * that point onto the viewport border and logs it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointToenemy : MonoBehaviour {
    
    private Vector3 screenPos;
    private Vector2 onScreenPos;
    private float max;
    private Camera camera;
    private void Start()
    {
        camera = Camera.main;
    }
    void Update () {
        screenPos = camera.WorldToViewportPoint(transform.position);

        if (screenPos.x >= 0 && screenPos.x <= 1 && screenPos.y >= 0 && screenPos.y <= 1)
        {
            Debug.Log("already on screen, don't bother with the rest!");
            return;
        }

        onScreenPos = new Vector2(screenPos.x - 0.5f, screenPos.y - 0.5f) * 2;

        max = Mathf.Max(Mathf.Abs(onScreenPos.x), Mathf.Abs(onScreenPos.y));
        // For example, viewport (1.5, 0.5) becomes (2, 0) with max 2, giving (1, 0.5) on the right
        // edge.
        onScreenPos = (onScreenPos / (max * 2)) + new Vector2(0.5f, 0.5f);

        Debug.Log(onScreenPos);

    }
}
