/*
 * Moves the object on the ground plane, with the stick's vertical axis mapped to world Z, and
 * faces it along travel; speed scales with stick tilt and deltaTime.
 */
using UnityEngine;

public class sixPlayer3DExample : MonoBehaviour 
{
	public sixJoystick joystick; //For moving player
	public float moveSpeed = 8.0f; //Player speed
    
	// Update is called once per frame
	void Update() 
	{
		//Get input from controls
		Vector3 dir = Vector3.right * joystick.Horizontal + Vector3.forward * joystick.Vertical;

		//Move and Rotate player
		if (dir != Vector3.zero)
		{			
			//Rotate
			transform.rotation = Quaternion.LookRotation(dir);
			//Movement
			transform.Translate (dir * moveSpeed * Time.deltaTime, Space.World);			
		}
	}
}
