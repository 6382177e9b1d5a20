/*
 * Clears the PlayerPrefs revive flag when the scene starts; pressing the button sets it to 1 and
 * hides this object.
 */
using UnityEngine;

public class revive : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("revive", 0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnReviveButton()
    {
        PlayerPrefs.SetInt("revive", 1);
        gameObject.SetActive(false);
    }
}
