/*
 * Pins this UI element over a world object's screen position plus Offset, and writes its text into
 * that object's FSNamePostion, where the ranking reads it.
 */
using UnityEngine;

using UnityEngine.UI;

public class FSTrackGameObject : MonoBehaviour {
	
	public GameObject TrackObject;
	public Vector3 Offset;

	void LateUpdate () {
		if (TrackObject != null) 
		{
			gameObject.transform.position = Camera.main.WorldToScreenPoint (TrackObject.transform.position) + Offset;
			TrackObject.GetComponent <FSNamePostion> ().name = gameObject.GetComponent <Text> ().text;
		}
	}
}
