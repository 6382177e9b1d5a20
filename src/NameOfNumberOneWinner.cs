/*
 * The first podium line always shows the local player's saved name, or the fixed default name.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameOfNumberOneWinner : MonoBehaviour
{
    private Text txt;

    private void Start()
    {
        txt = GetComponent<Text>();
    }

    private void Update()
    {
        txt.text = "1. " + PlayerPrefs.GetString("PDName", "外星狗");
    }
}
