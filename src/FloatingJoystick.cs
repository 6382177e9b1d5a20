/*
 * Joystick that appears where the finger lands: pressing shows the background there and stores the
 * center, dragging turns the offset into inputVector, and releasing hides it and zeroes input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FloatingJoystick : Joystick
{
    Vector2 joystickCenter = Vector2.zero;

    void Start()
    {
        background.gameObject.SetActive(false);
    }

    public override void OnDrag(PointerEventData eventData)
    {

        Vector2 direction = eventData.position - joystickCenter;
        // Offsets longer than a thousandth of the width are normalized: with width 200 the cutoff
        // is 0.2 px, so any real drag gives a unit vector.
        inputVector = (direction.magnitude > background.sizeDelta.x / 1000) ? direction.normalized : direction / (background.sizeDelta.x) * 1000;
        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 1000) * handleLimit;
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
