/*
 * Implements a floating joystick that appears where the pointer goes down. Pressing moves the
 * background to the press point and makes it the centre. Dragging turns the offset from that
 * centre into inputVector. Releasing clears the input and returns the background to the position
 * recorded in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IXMEDEXFloatingJoystick : Joystick
{
    Vector2 joystickCenter = Vector2.zero;
    Vector2 Startbgposition;
    Camera cam = new Camera();
    void Start()
    {
        Startbgposition = background.position;

        joystickCenter = RectTransformUtility.WorldToScreenPoint(cam, background.position);

    }
    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickCenter;
        // The offset is scaled by half the background width. With a width of 200, a 50-pixel drag
        // gives a length of 0.5, and any drag past 100 pixels is normalized to length 1.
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
        inputVector = Vector2.zero;
        background.position = Startbgposition;
        handle.anchoredPosition = Vector2.zero;
        joystickCenter = Startbgposition;
    }
}
