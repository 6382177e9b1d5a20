/*
 * Moves the Player-tagged character from the fixed joystick at Speed and turns it to face its
 * velocity while the screen is held; NextSlot counts collected followers and indexes
 * PlayerOffsetList for the next one.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ControlScript : MonoBehaviour {
	public Joystick joystick;
	Rigidbody rb;
	public List<Vector2>PlayerOffsetList;
	public int NextSlot;
	public float Speed;
	Vector3 lastposition;
	public Transform parent;
	GameObject go;
    // Use this for initialization
    void Start () {
		NextSlot = 0;
		rb = GetComponent <Rigidbody>();
		go = joystick.gameObject;
		parent = GameObject.Find ("Canvas1").transform;
	}

	void FixedUpdate () {
		if (gameObject.tag == "Player") 
		{
			if (FSGlobal.gamestart) 
			{
				// Keeps the current vertical velocity so gravity still acts, and nothing moves
				// until FSGlobal.gamestart is set.
				rb.velocity = new Vector3 (go.GetComponent<FixedJoystick> ().Horizontal * Speed, rb.velocity.y, go.GetComponent<FixedJoystick> ().Vertical * Speed);
			}
		}
    }
	
	// Update is called once per frame
	void Update () {
		if (gameObject.tag == "Player") {
			if (Input.GetMouseButton (0)) 
			{
				// A zero vector gives LookRotation no direction, so a character standing still
				// keeps its last heading.
				if (rb.velocity != Vector3.zero) {

                    transform.rotation = Quaternion.LookRotation (rb.velocity);
				}
			}
		}
	}
}
