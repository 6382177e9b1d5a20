/*
 * Rewrites the label every frame with the saved MyLastScore, or 0 if none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTexting : MonoBehaviour
{
	Text txt;

	void Start()
	{
		txt = GetComponent<Text>();
	}
	
	void Update()
	{
		txt.text = "上局得分 : " + PlayerPrefs.GetInt("MyLastScore", 0);
	}
}
