/*
 * Holds the label text that IXMEDEXTrackGameObject copies onto the tracked object.
 */
using UnityEngine;

public class IXMEDEXNamePosition : MonoBehaviour{
	public string name;
}
