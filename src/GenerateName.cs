/*
 * Picks one random line from the OurListOfNames text resource, once. It shows that line only while
 * PDTrackGameObject on the same object has a TrackObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GenerateName : MonoBehaviour
{
	public List<string> names;

	public string[] lines;

	private string TheNameTodisplay;

	private Text txt;

	private void Start()
	{
		txt = GetComponent<Text>();
		string[] listedNames = Resources.Load<TextAsset>("OurListOfNames").text.Split('\n');
		// With integer bounds Random.Range excludes the upper bound, so the index always falls
		// within the array.
		TheNameTodisplay = listedNames[Random.Range(0, listedNames.Length)];
	}

	private void Update()
	{
		if (GetComponent<PDTrackGameObject>().TrackObject != null)
		{
			txt.text = TheNameTodisplay;
		}
		else
		{
			txt.text = string.Empty;
		}
	}
}
