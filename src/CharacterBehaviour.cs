/*
 * Drives a body at a constant MovingSpeed along its facing direction every physics step, with
 * vertical velocity held at zero so it stays on its plane.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterBehaviour : MonoBehaviour {

	Rigidbody rb;
	public float MovingSpeed;
	public List<Vector3>PlayerOffsetList;

	// Use this for initialization
	void Start () {

		rb = GetComponent <Rigidbody>();

	}
	
	// Update is called once per frame
	void Update () {

	}

	void FixedUpdate(){
		rb.velocity = new Vector3 (transform.forward.x * MovingSpeed, 0, transform.forward.z * MovingSpeed);
	}
}
