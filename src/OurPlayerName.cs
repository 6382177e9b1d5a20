/*
 * Shows the saved PDName, or the fixed default name, in its Text component every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class OurPlayerName : MonoBehaviour
{
    private Text txt;

    private void Start()
    {
        txt = GetComponent<Text>();
    }

    private void Update()
    {
        txt.text = PlayerPrefs.GetString("PDName", "外星狗");
    }
}
