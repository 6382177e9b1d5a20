using UnityEngine;
using UnityEngine.UI;

public class OurPlayerName : MonoBehaviour
{
    private Text name;

    private void Start()
    {
        name = GetComponent<Text>();
    }

    private void Update()
    {
        name.text = PlayerPrefs.GetString("PDName", "外星狗");
    }
}
