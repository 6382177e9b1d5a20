/*
 * Floating joystick: the background stays hidden until a press, then appears at the touch point,
 * which becomes the centre for drag input. Release hides it and zeroes input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MNFloatingJoystick : MNJoystick
{
    private Vector2 joystickCenter = Vector2.zero;

    private void Start()
    {
        background.gameObject.SetActive(false);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickCenter;
        // The radius is half the width; a longer drag is normalised to length 1.
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        background.gameObject.SetActive(true);
        background.position = eventData.position;
        handle.anchoredPosition = Vector2.zero;
        joystickCenter = eventData.position;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        background.gameObject.SetActive(false);
        inputVector = Vector2.zero;
    }
}
