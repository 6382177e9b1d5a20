/*
 * Eases this object toward a target each physics step, keeping its starting vertical gap, and
 * eases the main camera's zoom toward CameraSize.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform FollowedObject;
    public float Yoffset = 0.0f;
    public float Xoffset = 0.0f;
    public float FollowSmoothness = 0f;
    public float CameraSize;

    void Start()
    {
        Application.targetFrameRate = 60;
        Xoffset = 0.0f;
        Yoffset = transform.position.y - FollowedObject.position.y;
    }

    
    void FixedUpdate()
    {
        Vector3 FollowedObjectPos = new Vector3(FollowedObject.position.x + Xoffset, FollowedObject.position.y + Yoffset ,-10);
        transform.position = Vector3.Lerp(transform.position,FollowedObjectPos, FollowSmoothness);
        if (Camera.main.orthographicSize != CameraSize)
        {
            // With a 0.02 s step this closes 20% of the remaining gap, so a size of 5 heading
            // toward 7 becomes 5.4.
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, CameraSize, Time.fixedDeltaTime * 10);
        }
    }
}
