using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GenerateName : MonoBehaviour
{
	public List<string> names;

	public string[] lines;

	private string TheNameTodisplay;

	private Text name;

	private void Start()
	{
		name = GetComponent<Text>();
		TextAsset val = Resources.Load<TextAsset>("OurListOfNames");
		string[] array = val.text.Split('\n');
		TheNameTodisplay = array[Random.Range(0, array.Length)];
	}

	private void Update()
	{
		if (GetComponent<PDTrackGameObject>().TrackObject != null)
		{
			name.text = TheNameTodisplay;
		}
		else
		{
			name.text = string.Empty;
		}
	}
}
