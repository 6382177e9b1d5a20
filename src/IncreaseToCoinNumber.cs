/*
 * Animates a Text counter toward the saved coin count once StartIncreasing is called, closing 7%
 * of the remaining gap each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class IncreaseToCoinNumber : MonoBehaviour {
    private float Number;
    public bool icrease = false;

	public void StartIncreasing()
    {
        icrease = true;
    }
	// Update is called once per frame
	void Update () {
        if (icrease)
        {
            Number = Mathf.Lerp(Number,PlayerPrefs.GetInt("CoinNumber",0)+1 ,0.07f);
            this.GetComponent<Text>().text = ((int)Number).ToString();
        }
    }
}
