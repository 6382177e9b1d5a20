/*
 * Requests 60 fps at start. Once IXMEDEXGlobal.gameStart is true, each physics step eases the camera
 * toward the followed object plus the offsets.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXMEDEXCameraFollow : MonoBehaviour {

	public Transform FollowedObject;
	
	public float Yoffset;
	public float Zoffset;
	public float Xoffset;
	
	public static float newxoffset;
	public static float newyoffset;
	public static float newzoffset;
	
	public float Smoothness;

	private void Start()
	{
		Application.targetFrameRate = 60;
	}

	void FixedUpdate () {
		if(!IXMEDEXGlobal.gameStart)
			return;
		// Y is the absolute Yoffset, not relative to the target; a Smoothness of 0.1 closes a
		// tenth of the remaining gap each step.
		Vector3 targetPosition = new Vector3(FollowedObject.position.x + Xoffset, Yoffset, FollowedObject.position.z + Zoffset);
		transform.position = Vector3.Lerp(transform.position, targetPosition, Smoothness);
	}
}
