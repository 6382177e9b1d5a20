/*
 * Shows the saved player name every frame, falling back to "a" if none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class FSOurPlayerName : MonoBehaviour {

	Text txt;

	// Use this for initialization
	void Start () {
		txt = GetComponent <Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		txt.text = PlayerPrefs.GetString ("FSName", "a");
	}
}
