/*
 * Orbits around rotationCenter about world up at speed degrees per second; the static rotating
 * flag pauses all instances at once.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour {
	public static bool rotating = true;
	public Transform rotationCenter;
	public float speed = 30f; 
	
	void Update () {
		if (rotating)
		transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}
