using UnityEngine;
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
