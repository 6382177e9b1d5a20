/*
 * After a two-second real-time pause, opens the name-entry scene until a name has been saved, and
 * otherwise goes straight to the game scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AdmobInitialisation : MonoBehaviour {

	AudioSource audioSource;
	// Use this for initialization
	void Start () 
	{
		StartCoroutine (DoAfterTime ());
	}

	IEnumerator DoAfterTime()
	{
		yield return new WaitForSecondsRealtime (2f);
		if (PlayerPrefs.GetInt ("WeHaveTheName", 0) != 1) 
		{
			SceneManager.LoadScene ("GiveYourNameScreen");
		} else 
		{
			SceneManager.LoadScene ("LXZZ");
		}
	}
}
