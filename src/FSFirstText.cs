/*
 * Shows the current leader as "1 - name (count)" from the last entry of FSGlobal.OurPlayers, which
 * the ascending sort by NextSlot leaves as the top collector; the name is the one
 * FSTrackGameObject copies into the NameHolder's FSNamePostion.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class FSFirstText : MonoBehaviour {

	Text txt;

	// Use this for initialization
	void Start () {
		txt = GetComponent<Text> ();
	}
	// Update is called once per frame
	void Update () {
		if (FSGlobal.gamestart) 
		{
			if (Camera.main.GetComponent <FSGlobal> ().OurPlayers [Camera.main.GetComponent <FSGlobal> ().OurPlayers.Length - 1] != null) 
			{
				txt.text = "1 - " + Camera.main.GetComponent <FSGlobal> ().OurPlayers [Camera.main.GetComponent <FSGlobal> ().OurPlayers.Length - 1].transform.Find("NameHolder").GetComponent <FSNamePostion> ().name + " (" + Camera.main.GetComponent <FSGlobal> ().OurPlayers [Camera.main.GetComponent <FSGlobal> ().OurPlayers.Length - 1].GetComponent<ControlScript> ().NextSlot + ")";
			}
		}
	}
}
