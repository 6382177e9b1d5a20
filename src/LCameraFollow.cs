/*
 * Keeps the camera trailing a target at a set height and offset, easing toward the larger offsets
 * that KillEvent writes into the static new*offset fields, and flashes a size-up badge when DoSize
 * is called.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LCameraFollow : MonoBehaviour {

	public Transform FollowedObject;

	public float Yoffset;
	public float Zoffset;
    public float Xoffset;
    public static float newxoffset;
    public static float newyoffset;
    public static float newzoffset;
    public GameObject SizeUp;
    // Use this for initialization
    void Start () {
		Application.targetFrameRate = 60;
		// These replace the inspector values, and the static targets are seeded from them, so each
		// scene load starts again from 18 and -25.
		Yoffset = 18f;
		Zoffset = -25f;
        newxoffset = Xoffset;
        newyoffset = Yoffset;
        newzoffset = Zoffset;
    }
    public void DoSize()
    {
        StartCoroutine("DoSizeUp");
    }
    IEnumerator DoSizeUp()
    {
        SizeUp.transform.DOKill();
        SizeUp.GetComponent<Image>().DOKill();
        SizeUp.transform.DOScale(SizeUp.transform.localScale * 1.1f,0.2f);
        SizeUp.GetComponent<Image>().DOFade(1f, 0.2f);
        // Waits 2 s of real time, then shrinks the badge back by the same 1.1 factor and fades it
        // out.
        yield return new WaitForSecondsRealtime(2f);
        SizeUp.transform.DOScale(SizeUp.transform.localScale / 1.1f, 0.2f);
        SizeUp.GetComponent<Image>().DOFade(0f, 0.5f);
    }

	void FixedUpdate () {

        Vector3 desiredPosition = new Vector3(FollowedObject.position.x+Xoffset, Yoffset, FollowedObject.position.z+Zoffset);
		transform.position = Vector3.Lerp(transform.position, desiredPosition, 0.05f);
        if (Yoffset!=newyoffset)
        {
            // Only Y is compared, and Z moves in the same step; with fixedDeltaTime 0.02 each step
            // closes 20 % of the remaining gap.
            Yoffset = Mathf.Lerp(Yoffset, newyoffset, Time.fixedDeltaTime * 10);
            Zoffset = Mathf.Lerp(Zoffset, newzoffset, Time.fixedDeltaTime * 10);
        }
    }
}
