/*
 * A follower bobs in place until a child collider of a Player or AI character touches it. It then
 * joins that collector, taking the offset for the collector's NextSlot, copying its texture and
 * gliding behind it each physics step. Every fortieth follower up to 200 enlarges the touching
 * object, and for the player it also pulls the camera back. Beyond slot 201 the follower borrows a
 * random near slot and destroys itself a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FollowTheCollidedPlayer : MonoBehaviour {
	public GameObject target;
	public bool follow;
	public Vector2 CurrentOffset;

	public Renderer Myrend;

	public void Start(){
		Myrend = GetComponent <Renderer>();

			// A random delay of 1 to 4 seconds before the first bounce keeps followers from
			// bouncing in step.
			StartCoroutine ("waitfromjump");

	}

    IEnumerator waitfromjump()
    {
        yield return new WaitForSecondsRealtime(Random.Range(1f, 4f));
        StartCoroutine("jump");
    }

	IEnumerator jump()
	{
		// One bounce rises to y -2 in 0.15 s and drops to -3.72 in 0.2 s, then waits 4 s before
		// the coroutine restarts itself; real-time waits ignore the time scale.
		transform.DOMoveY (-2f,0.15f);
		yield return new WaitForSecondsRealtime (0.15f);
		transform.DOMoveY (-3.72f,0.2f);
		yield return new WaitForSecondsRealtime (4f);
	
		StartCoroutine("jump");
	}

	IEnumerator kill()
	{
		yield return new WaitForSecondsRealtime (1f);
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider col){
		// Only child colliders count, because the collector, its ControlScript and its Renderer
		// all sit on the parent.
		if (col.gameObject.transform.parent != null) {
			if (col.gameObject.transform.parent.tag == "Player") {
				target = col.gameObject.transform.parent.gameObject;
				// follow makes sure a follower is counted only once; the offset comes from
				// NextSlot before the increment, so the first follower uses PlayerOffsetList[0].
				if (!follow) {


					// Slots 0 to 201 need PlayerOffsetList to hold at least 202 entries; past
					// that, an index from 4 to 24 is reused (Random.Range excludes 25) and the
					// extra follower is removed after a second.
					if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot <= 201) {
						CurrentOffset = col.gameObject.transform.parent.GetComponent<ControlScript> ().PlayerOffsetList [col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot];
					} else {
						CurrentOffset = col.gameObject.transform.parent.GetComponent<ControlScript> ().PlayerOffsetList [Random.Range (4, 25)];
                        StartCoroutine("kill");
					}

					col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot++;

					// The check runs after the increment, so growth fires on the 40th, 80th,
					// 120th, 160th and 200th follower. Each step scales the touching child by 1.2
					// over 0.6 s, about 2.49 times its size after all five, while the camera
					// offsets grow by 1.15 each time, about 2.01 times.
					if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot == 40) {
						col.gameObject.transform.DOScale (col.gameObject.transform.localScale * 1.2f, 0.6f);
						LCameraFollow.newyoffset *= 1.15f;
						LCameraFollow.newzoffset *= 1.15f;
						Camera.main.GetComponent<LCameraFollow> ().DoSize ();
					} else if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot == 80) {
						col.gameObject.transform.DOScale (col.gameObject.transform.localScale * 1.2f, 0.6f);
						LCameraFollow.newyoffset *= 1.15f;
						LCameraFollow.newzoffset *= 1.15f;
						Camera.main.GetComponent<LCameraFollow> ().DoSize ();
					} else if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot == 120) {
						col.gameObject.transform.DOScale (col.gameObject.transform.localScale * 1.2f, 0.6f);
						LCameraFollow.newyoffset *= 1.15f;
						LCameraFollow.newzoffset *= 1.15f;
						Camera.main.GetComponent<LCameraFollow> ().DoSize ();
					} 

					if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot == 160) {
						col.gameObject.transform.DOScale (col.gameObject.transform.localScale * 1.2f, 0.6f);
						LCameraFollow.newyoffset *= 1.15f;
						LCameraFollow.newzoffset *= 1.15f;
						Camera.main.GetComponent<LCameraFollow> ().DoSize ();
					}
					if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot == 200) {
						col.gameObject.transform.DOScale (col.gameObject.transform.localScale * 1.2f, 0.6f);
						LCameraFollow.newyoffset *= 1.15f;
						LCameraFollow.newzoffset *= 1.15f;
						Camera.main.GetComponent<LCameraFollow> ().DoSize ();
					}

					// Copies the collector's texture so the follower shows whose it is.
					Myrend.material.mainTexture = col.gameObject.transform.parent.GetComponent<Renderer> ().material.mainTexture;
					follow = true;

				}
				// Switching off the BoxCollider stops its further trigger events, so the follower
				// stays bound to its first collector.
				GetComponent <BoxCollider> ().enabled = false;
			} 
			else if (col.gameObject.transform.parent.tag == "AI") {
				target = col.gameObject.transform.parent.gameObject;
				if (!follow) {


						if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot <= 201) {
							CurrentOffset = col.gameObject.transform.parent.GetComponent<ControlScript> ().PlayerOffsetList [col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot];
						} else {
							CurrentOffset = col.gameObject.transform.parent.GetComponent<ControlScript> ().PlayerOffsetList [Random.Range (4, 25)];
                            StartCoroutine("kill");
						}

						col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot++;

						// Rivals grow at the same milestones, but the camera is left alone.
						if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot == 40) {
							col.gameObject.transform.DOScale (col.gameObject.transform.localScale * 1.2f, 0.6f);
						} else if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot == 80) {
							col.gameObject.transform.DOScale (col.gameObject.transform.localScale * 1.2f, 0.6f);
						} else if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot == 120) {
							col.gameObject.transform.DOScale (col.gameObject.transform.localScale * 1.2f, 0.6f);
						} 

						if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot == 160) {
							col.gameObject.transform.DOScale (col.gameObject.transform.localScale * 1.2f, 0.6f);
						}
						if (col.gameObject.transform.parent.GetComponent<ControlScript> ().NextSlot == 200) {
							col.gameObject.transform.DOScale (col.gameObject.transform.localScale * 1.2f, 0.6f);
						}

					Myrend.material.mainTexture = col.gameObject.transform.parent.GetComponent<Renderer> ().material.mainTexture;
						follow = true;

					}
				GetComponent <BoxCollider> ().enabled = false;
			}
		}
	}
		
	void FixedUpdate(){
		if (follow) {
			// In FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the follower closes
			// 20% of the gap each step. Its own y is kept so the bounce goes on, and
			// CurrentOffset.y is applied to world z.
			transform.position= Vector3.Lerp(transform.position, new Vector3(target.transform.position.x + CurrentOffset.x, transform.position.y, target.transform.position.z + CurrentOffset.y), Time.deltaTime * 10);
		}
	}
}
