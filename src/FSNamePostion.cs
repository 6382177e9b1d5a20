/*
 * Holds a display name for the ranking and, after movement each frame, sets its own height to the
 * bounds height of the OnActorArrow collider, so the tag rises as that collider grows.
 */
using UnityEngine;

using UnityEngine.UI;


public class FSNamePostion : MonoBehaviour {
	BoxCollider SizeOfgameobject;
	public string name;

	// Use this for initialization
	void Start () {
		SizeOfgameobject = transform.parent.transform.Find("OnActorArrow").GetComponent <BoxCollider> ();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		transform.position = new Vector3 (transform.position.x, SizeOfgameobject.bounds.size.y, transform.position.z);
	}
}
