/*
 * Eases the camera each physics step toward the followed object's X and Z at a fixed height of
 * 16.42, and eases the orthographic size toward CameraSize.
 */
using UnityEngine;

public class MNCameraFollow : MonoBehaviour {
	public Transform FollowedObject;
	public float Zoffset;
    public float Xoffset;
    public float FollowSmoothness;
	public float CameraSize;

    // Use this for initialization
    void Start () {
		Application.targetFrameRate = 60;
        // Offsets are reset here, so inspector values for them never apply.
        Xoffset = 0;
        Zoffset = 0;
	}
		
	// Update is called once per frame
	void FixedUpdate () {
		Vector3 targetPointOrigin = new Vector3(FollowedObject.position.x + Xoffset , 16.42F, FollowedObject.position.z+Zoffset);
		// FollowSmoothness is the fraction of the gap closed per step, so a value of 0.1 leaves
		// 90% of the gap after one step.
		transform.position = Vector3.Lerp(transform.position, targetPointOrigin, FollowSmoothness);
		if (Camera.main.orthographicSize != CameraSize) {
			Camera.main.orthographicSize = Mathf.Lerp (Camera.main.orthographicSize, CameraSize, Time.fixedDeltaTime * 10);
		}
	}
}
