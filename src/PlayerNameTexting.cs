/*
 * Shows PlayerPrefs key SixName on this Text every frame, or a default when unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameTexting : MonoBehaviour
{
    Text name;

    void Start()
    {
        name = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        name.text = PlayerPrefs.GetString("SixName", "帅帅的我");
    }
}
