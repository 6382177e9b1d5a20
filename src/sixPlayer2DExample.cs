/*
 * Moves the object on the XY plane from joystick input each frame, turning its up axis toward the
 * stick direction; zero input leaves position and rotation untouched.
 */
using UnityEngine;

public class sixPlayer2DExample : MonoBehaviour 
{
	public sixJoystick joystick; //For moving player
	public float moveSpeed = 8.0f; //Player speed
    
	// Update is called once per frame
	void Update() 
	{
		//Get input from controls
		Vector3 dir = Vector3.right * joystick.Horizontal + Vector3.up *joystick.Vertical;

		//Move and Rotate player
		if (dir != Vector3.zero)
		{			
			//Rotate
			transform.rotation = Quaternion.LookRotation(Vector3.forward, dir);
			//Movement
			transform.Translate (dir * moveSpeed * Time.deltaTime, Space.World);			
		}
	}
}
