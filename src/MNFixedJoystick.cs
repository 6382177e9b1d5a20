/*
 * Fixed joystick: turns the pointer's offset from the background's screen centre into an input
 * vector of length at most one, and moves the handle to match. Release zeroes both.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MNFixedJoystick : MNJoystick 
{
    private Vector2 joystickPosition = Vector2.zero;
    private Camera cam = new Camera();

    private void Start()
    {
        joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);
    }
    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickPosition;
        // The radius is half the background width. With width 200, a 50 px drag gives length 0.5,
        // and a 300 px drag is normalised to 1.
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);

    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }
}
