/*
 * Shows the saved PDName player name, or a fixed default name, in its Text component every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentName : MonoBehaviour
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
