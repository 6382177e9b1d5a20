/*
 * Shows a fixed label followed by the static kill count, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillTexting : MonoBehaviour
{
    private Text txt;

    private void Start()
    {
        txt = GetComponent<Text>();
    }

    private void Update()
    {
        txt.text = "淘汰 : " + PDGlobal.KillsNumber.ToString();
    }
}
