/*
 * Shows PlayerPrefs key SixName on this Text every frame, or a default when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameTexting : MonoBehaviour
{
    Text txt;

    void Start()
    {
        txt = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        txt.text = PlayerPrefs.GetString("SixName", "帅帅的我");
    }
}
