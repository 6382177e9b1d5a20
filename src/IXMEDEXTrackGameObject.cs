/*
 * Turns a UI Text into a floating name label. At start it picks the text; each LateUpdate then
 * places it at the tracked object's screen position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IXMEDEXTrackGameObject : MonoBehaviour
{
	public GameObject TrackObject;
	public Vector3 Offset;
	
	private string TheNameTodisplay;
	private Text txt;

	public List < string > names;

	public string[] lines;

	void Start()
	{
		txt = GetComponent<Text>();
		// Load a TextAsset from a Resources folder
        TextAsset mytxtData = Resources.Load<TextAsset>("OurListOfNames");
		// Integer Random.Range excludes its maximum, so any line index is valid, including an
		// empty line after a trailing newline.
		string[] fullText = mytxtData.text.Split ("\n" [0]);
		TheNameTodisplay = fullText[UnityEngine.Random.Range(0, fullText.Length)];
		if(this.gameObject.name == "OurPlayerName")
		{
			GetComponent<Text>().text = PlayerPrefs.GetString("IXMEDEXName");
		}else{
			GetComponent<Text>().text = TheNameTodisplay;
		}

		// Copies the chosen text onto the tracked object's IXMEDEXNamePosition.
		TrackObject.GetComponent<IXMEDEXNamePosition>().name = GetComponent<Text>().text;
	}

	void LateUpdate()
	{
        // LateUpdate reads positions after this frame's movement. An inactive target parks the
        // label at the screen point of world x 10000.
        if (TrackObject != null)
		{
			/* Check if Object being tracked is in Hierarchy */
			if (TrackObject.activeInHierarchy)
				gameObject.transform.position = Camera.main.WorldToScreenPoint(TrackObject.transform.position) + Offset;
			else
				gameObject.transform.position = Camera.main.WorldToScreenPoint(new Vector3(10000, 0, 0));
		}
	}
}
