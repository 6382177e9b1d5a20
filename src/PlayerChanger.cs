/*
 * One real-time second after it starts, visits every object tagged Ai and tests whether its name
 * contains Friend.
 */
using System.Collections;
using UnityEngine;

public class PlayerChanger : MonoBehaviour {
	void Start () {
		StartCoroutine("ChangeToFriend");
	}
	
	IEnumerator ChangeToFriend()
	{
		yield return new WaitForSecondsRealtime(1f);
		foreach (GameObject Ai in GameObject.FindGameObjectsWithTag("Ai"))
		{
			if(Ai.transform.gameObject.name.Contains("Friend"))
			{
			}
		}
	}
	
	void Update(){}
}
