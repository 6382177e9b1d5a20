/*
 * Shows a shared elimination counter, rewritten every frame; the static field lets any script
 * change it, and it resets whenever this label starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class EliminationTextBehaviour : MonoBehaviour {

	public static int elimination;

	private Text txt;

	// Use this for initialization
	void Start () {
		elimination = 0;
		txt = GetComponent<Text> ();
	}

	// Update is called once per frame
	void Update () {
		txt.text = ("击 败 : " + elimination.ToString ());
	}
}
