using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public enum JoystickMode
{
    AllAxis,
    Horizontal,
    Vertical
}

public enum sixJoystickMode
{
    AllAxis,
    Horizontal,
    Vertical
}

public enum MNJoystickMode
{
    AllAxis,
    Horizontal,
    Vertical
}

// The on-screen stick's base: the pointer handlers turn a press and drag into inputVector, which the
// players read as Horizontal and Vertical; ClampJoystick keeps only the axis that the mode allows.
public abstract class Joystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public float handleLimit = 1f;
    public JoystickMode joystickMode = JoystickMode.AllAxis;
    protected Vector2 inputVector = Vector2.zero;
    public RectTransform background;
    public RectTransform handle;

    public float Horizontal { get { return inputVector.x; } }
    public float Vertical { get { return inputVector.y; } }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }

    protected void ClampJoystick()
    {
        if (joystickMode == JoystickMode.Horizontal)
        {
            inputVector = new Vector2(inputVector.x, 0f);
        }
        if (joystickMode == JoystickMode.Vertical)
        {
            inputVector = new Vector2(0f, inputVector.y);
        }
    }
}

// The on-screen stick's base: the pointer handlers turn a press and drag into inputVector, which the
// players read as Horizontal and Vertical; ClampJoystick keeps only the axis that the mode allows.
public abstract class sixJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public float handleLimit = 1f;
    public sixJoystickMode joystickMode = sixJoystickMode.AllAxis;
    protected Vector2 inputVector = Vector2.zero;
    public RectTransform background;
    public RectTransform handle;

    public float Horizontal { get { return inputVector.x; } }
    public float Vertical { get { return inputVector.y; } }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }

    protected void ClampJoystick()
    {
        if (joystickMode == sixJoystickMode.Horizontal)
        {
            inputVector = new Vector2(inputVector.x, 0f);
        }
        if (joystickMode == sixJoystickMode.Vertical)
        {
            inputVector = new Vector2(0f, inputVector.y);
        }
    }
}

// The on-screen stick's base: the pointer handlers turn a press and drag into inputVector, which the
// players read as Horizontal and Vertical; ClampJoystick keeps only the axis that the mode allows.
public abstract class MNJoystick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public float handleLimit = 1f;
    public MNJoystickMode joystickMode = MNJoystickMode.AllAxis;
    protected Vector2 inputVector = Vector2.zero;
    public RectTransform background;
    public RectTransform handle;

    public float Horizontal { get { return inputVector.x; } }
    public float Vertical { get { return inputVector.y; } }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }

    protected void ClampJoystick()
    {
        if (joystickMode == MNJoystickMode.Horizontal)
        {
            inputVector = new Vector2(inputVector.x, 0f);
        }
        if (joystickMode == MNJoystickMode.Vertical)
        {
            inputVector = new Vector2(0f, inputVector.y);
        }
    }
}
