/*
 * Joystick that appears where the screen is pressed: the background stays hidden until a press,
 * which moves it to the touch point and records that point as the center; drags measure from the
 * center, and release hides it and zeroes input.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class sixFloatingJoystick : sixJoystick
{   
	Vector2 joystickCenter = Vector2.zero; //joystick

	void Start()
	{
		background.gameObject.SetActive(false);
	}
	
	//Drag joystick
	public override void OnDrag(PointerEventData eventData)
	{
		Vector2 direction = eventData.position - joystickCenter;
		// The radius is half the background width: width 200 gives a radius of 100 pixels, and
		// a longer drag becomes a unit vector.
		inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
		ClampJoystick();		
		
		handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;	
	}

	//Player press screen
	public override void OnPointerDown(PointerEventData eventData)
	{
		//Set position
		background.gameObject.SetActive(true);
		background.position = eventData.position;
		handle.anchoredPosition = Vector2.zero;			
		joystickCenter = eventData.position;
	}
	
	//Player left hold screen
	public override void OnPointerUp(PointerEventData eventData)
	{
		background.gameObject.SetActive(false);
		inputVector = Vector2.zero;		
	}
}
