/*
 * Shows the saved CoinNumber preference in the attached Text at start and on RefreshMoney; a
 * missing key shows 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinNumber : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        GetComponent<Text>().text = PlayerPrefs.GetInt("CoinNumber").ToString();
    }

    

    public void RefreshMoney()
    {
        GetComponent<Text>().text = PlayerPrefs.GetInt("CoinNumber").ToString();
    }
}
