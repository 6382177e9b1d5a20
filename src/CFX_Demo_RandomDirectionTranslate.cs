/*
 * Moves the object every frame along one direction chosen at start. That direction is a normalized
 * random vector, masked per component by axis, plus baseDir. Update moves it by speed per second
 * and, with gravity on, also by Physics.gravity per second.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {

public bool gravity;
public Vector3 baseDir = Vector3.zero;
public Vector3 axis = Vector3.forward;
public float speed = 30f;

private Vector3 dir;

	void Start () {
		dir = (new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f))).normalized;
		dir.Scale(axis);
		dir += baseDir;
	}

	void Update () {
		transform.Translate(dir * speed * Time.deltaTime);
		if (gravity) transform.Translate(Physics.gravity * Time.deltaTime);
	}
}
