/*
 * Shows the saved OurLevel value in its Text component every frame, with 1 as the default.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentLevel : MonoBehaviour
{
    private Text txt;

    private void Start()
    {
        txt = GetComponent<Text>();
    }

    private void Update()
    {
        txt.text = PlayerPrefs.GetInt("OurLevel", 1).ToString();
    }
}
