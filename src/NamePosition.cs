/*
 * Holds a display name that TrackGameObject writes for the object it labels.
 */
using UnityEngine;

public class NamePosition : MonoBehaviour
{
    public string name;
}
