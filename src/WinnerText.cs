/*
 * Each frame, shows a win or eliminated message for the stored PDName, with a default name,
 * depending on whether PDGlobal.KillsNumber equals the camera's PlayersAmount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WinnerText : MonoBehaviour {

    Text txt;

    // Use this for initialization
    void Start () {
        txt = GetComponent <Text>();
	}

    public void gotomainmenu()
    {

        SceneManager.LoadScene("WXGMainMenu");
        // Destroys the AudioManager object.
        Destroy(GameObject.Find("AudioManager"));
    }

    // Update is called once per frame
    void Update () {
		if(Camera.main.GetComponent<WCameraFollow>().PlayersAmount == PDGlobal.KillsNumber)
        {
            txt.text = "[" + PlayerPrefs.GetString("PDName","外星狗")+ "] 赢了比赛 !";
        }
        else
        {
            txt.text = "[" + PlayerPrefs.GetString("PDName", "外星狗") + "] 被淘汰了";
        }
	}
}
