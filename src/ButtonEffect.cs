/*
 * Gives a sprite button hover and press feedback plus an idle pulse. Entering or releasing sets
 * the scale to 1.2, pressing sets 0.8 and leaving sets 1, while Update runs SingleDirSelfScale
 * every frame. The pulse clamps and rewrites the whole scale, so it replaces those sizes soon
 * after they are set.
 */
using UnityEngine;
using System.Collections;

public class ButtonEffect : MonoBehaviour {

	/// <summary>
	/// Set in Start, so with several buttons it holds whichever started last.
	/// </summary>
	public static ButtonEffect Instance;

	float timer = 0;
	float timer1 = 0;
	float timer2 = 0;
	float timer3 = 0;
	float scaleSpeed = 0.015f;
	/// <summary>
	/// Growth per frame as a fraction of the current size. It is not multiplied by deltaTime, so
	/// the depth of the pulse depends on the frame rate.
	/// </summary>
	float scaleSpeed1 = 0.005f;
	float scaleSpeed2 = 0.0015f;
	
	// Use this for initialization
	void Start () {
		Instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		SingleDirSelfScale();
	}

	void OnMouseEnter(){
		transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
	}

	void OnMouseDown(){
		transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
	}

	void OnMouseUp(){
		transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
	}

	void OnMouseExit(){
		transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	void SelfScale(){
		timer += Time.deltaTime;
		if(timer > 0 && timer <= 0.1f){
			transform.localScale += transform.localScale * scaleSpeed;
		}else if(timer > 0.1f && timer <= 0.2f){
			transform.localScale -= transform.localScale * scaleSpeed;
			if(transform.localScale.x < 1){
				transform.localScale = new Vector3(1,1,1);
			}
		}else{
			timer = 0;
		}
	}

	/// <summary>
	/// Runs a 2-second cycle: x swells for 0.5 s and then shrinks for 0.5 s, then y does the same.
	/// At 60 fps, 1.005^30 ≈ 1.16, so x is capped at 1.15; shrinking gives 1.15 × 0.995^30 ≈ 0.99,
	/// which snaps back to 1.
	/// </summary>
	void SingleDirSelfScale(){
		timer1 += Time.deltaTime;
		if(timer1 > 0 && timer1 <= 0.5f){
			transform.localScale += new Vector3(transform.localScale.x * scaleSpeed1, 0, 0);
			if(transform.localScale.x > 1.15f){
				// The cap also writes the other axes back to 1, which turns a hover scale of 1.2
				// into (1.15, 1, 1).
				transform.localScale = new Vector3(1.15f, 1, 1);
			}
		}else if(timer1 > 0.5f && timer1 <= 1f){
			transform.localScale -= new Vector3(transform.localScale.x * scaleSpeed1, 0, 0);
			if(transform.localScale.x < 1){
				transform.localScale = new Vector3(1, 1, 1);
			}
		}else if(timer1 > 1f && timer1 <= 1.5f){
			transform.localScale += new Vector3(0, transform.localScale.y * scaleSpeed1, 0);
			if(transform.localScale.y > 1.15f){
				transform.localScale = new Vector3(1, 1.15f, 1);
			}
		}else if(timer1 > 1.5f && timer1 <= 2f){
			transform.localScale -= new Vector3(0, transform.localScale.y * scaleSpeed1, 0);
			if(transform.localScale.y < 1){
				transform.localScale = new Vector3(1, 1, 1);
			}
		}else{
			// The one frame past 2 s does no scaling and only restarts the cycle.
			timer1 = 0;
		}
	}

	void SlowlySelfScale(){
		timer2 += Time.deltaTime;
		if(timer2 >= 0 && timer2 < 0.6f){
			transform.localScale += transform.localScale * scaleSpeed2;
		}else if(timer2 >= 0.6f && timer2 < 1.2f){
			transform.localScale -= transform.localScale * scaleSpeed2;
		}else if(transform.localScale.x < 1){
			transform.localScale = new Vector3(1, 1, 1);
		}else{
			timer2 = 0;
		}
	}

	IEnumerator Left_Right_Rotate(){
		yield return new WaitForSeconds(3);
		timer3 += Time.deltaTime;
		if(timer3 == 0){
			transform.rotation = Quaternion.Euler(0, 0, 0);
		}
		if(timer3 > 0 && timer3 <= 0.1f){
			transform.Rotate(0, 0, -300 * Time.deltaTime, Space.Self);
		}else if(timer3 > 0.1f && timer3 <= 0.3f){
			transform.Rotate(0, 0, 300 * Time.deltaTime, Space.Self);
		}else if(timer3 > 0.3f && timer3 <= 0.5f){
			transform.Rotate(0, 0, -300 * Time.deltaTime, Space.Self);
		}else if(timer3 > 0.5f && timer3 <= 0.7f){
			transform.Rotate(0, 0, 300 * Time.deltaTime, Space.Self);
		}else if(timer3 > 0.7f && timer3 <= 0.9f){
			transform.Rotate(0, 0, -300 * Time.deltaTime, Space.Self);
		}else if(timer3 > 0.9 && timer3 <= 1.1f){
			transform.Rotate(0, 0, 300 * Time.deltaTime, Space.Self);
		}else if(timer3 > 1.1f && timer3 <= 1.2f){
			transform.Rotate(0, 0, -300 * Time.deltaTime, Space.Self);
		}else if(timer3 > 1.2 && timer3 <= UnityEngine.Random.Range(5, 20)){
			transform.rotation = Quaternion.Euler(0, 0, 0);
			yield return null;
		}else{
			timer3 = 0;
		}
	}
}
