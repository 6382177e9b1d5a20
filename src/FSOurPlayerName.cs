/*
 * Shows the saved player name every frame, falling back to "a" if none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class FSOurPlayerName : MonoBehaviour {

	Text name;

	// Use this for initialization
	void Start () {
		name = GetComponent <Text> ();
	}
	
	// Update is called once per frame
	void Update () {
		name.text = PlayerPrefs.GetString ("FSName", "a");
	}
}
