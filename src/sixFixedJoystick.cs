/*
 * Joystick fixed in place: its screen-space center is measured once at start, each press or drag
 * turns the pointer's offset from that center into an input vector, and release zeroes input and
 * recenters the handle.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class sixFixedJoystick : sixJoystick 
{
	Vector2 joystickPosition = Vector2.zero; //joystick
	Camera cam = new Camera();
    
	void Start()
	{		
		joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);
	}
	
	//Drag joystick
	public override void OnDrag(PointerEventData eventData)
	{
		Vector2 direction = eventData.position - joystickPosition;

		// The radius is half the background width: with width 200, a 50-pixel drag gives 0.5 and a
		// 300-pixel drag is normalized to 1.
		inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
		ClampJoystick();
		// The handle offset is the input vector times that radius, scaled by handleLimit.
		handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;			
	}

	//Player press screen
	public override void OnPointerDown(PointerEventData eventData)
	{
		OnDrag(eventData);		
	}
	
	//Player left hold
	public override void OnPointerUp(PointerEventData eventData)
	{
		inputVector = Vector2.zero;
		handle.anchoredPosition = Vector2.zero;		
	}
}
