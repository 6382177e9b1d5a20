/*
 * After 0.8 realtime seconds it locks onto a Player-tagged object, the last one found if there are
 * several. From then on it copies that object's x and z every frame and keeps its own height.
 */
using System.Collections;
using UnityEngine;

public class FollowOurPlayer : MonoBehaviour
{
	public Transform ourplayr;

	private bool follow;

	private void Awake()
	{
		StartCoroutine("af");
	}

	private IEnumerator af()
	{
		yield return new WaitForSecondsRealtime(0.8f);
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		foreach (GameObject player in players)
		{
			ourplayr = player.gameObject.transform;
			follow = true;
		}
	}

	private void Update()
	{
		if (follow)
		{
			base.transform.position = new Vector3(ourplayr.position.x, base.transform.position.y, ourplayr.position.z);
		}
	}
}
