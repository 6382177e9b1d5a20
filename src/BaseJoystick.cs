using System;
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
// Each stick family has its own mode enum above (AllAxis, Horizontal, Vertical in that order).
public abstract class JoystickBase<TMode> : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler where TMode : Enum
{
    public float handleLimit = 1f;
    public TMode joystickMode = default(TMode);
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
        string mode = joystickMode.ToString();
        if (mode == "Horizontal")
        {
            inputVector = new Vector2(inputVector.x, 0f);
        }
        if (mode == "Vertical")
        {
            inputVector = new Vector2(0f, inputVector.y);
        }
    }
}

public abstract class Joystick : JoystickBase<JoystickMode>
{
}

public abstract class sixJoystick : JoystickBase<sixJoystickMode>
{
}

public abstract class MNJoystick : JoystickBase<MNJoystickMode>
{
}
