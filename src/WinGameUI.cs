/*
 * Fills the end-of-match ranking when the screen starts: row one gets the player's saved name and
 * kill count, and rows two to five get four computer opponents taken from the GameManager's
 * KGlobal. Back advances the shared level counter and loads a random arena scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WinGameUI : MonoBehaviour
{
    public Text name1;
    public Text name2;
    public Text name3;
    public Text name4;
    public Text name5;

    public Text killNu1;
    public Text killNu2;
    public Text killNu3;
    public Text killNu4;
    public Text killNu5;

    public GameObject reviveBtn;

    int randomstage = 0;

    // Use this for initialization
    void Start()
    {
        if (GlobalValue.VideoAppear == 1)
        {
            reviveBtn.SetActive(true);
        }
        else
        {
            reviveBtn.SetActive(false);
        }
        // A missing key reads as an empty string, so a player who never saved a name gets the
        // built-in default.
        if (PlayerPrefs.GetString("SixName") == string.Empty)
        {
            name1.text = "帅帅的我";
        }
        else
        {
            name1.text = PlayerPrefs.GetString("SixName");
        }

        killNu1.text = "击败:" + KGlobal.PlayerKillsNumber;

        // Rows two to five take AI entries 9, 8, 7 and 6 in that order, so KGlobal.AI needs at
        // least ten entries, each with a first child whose object name is shown.
        name2.text = GameObject.Find("GameManager").GetComponent<KGlobal>().AI[9].transform.GetChild(0).name;
        name3.text = GameObject.Find("GameManager").GetComponent<KGlobal>().AI[8].transform.GetChild(0).name;
        name4.text = GameObject.Find("GameManager").GetComponent<KGlobal>().AI[7].transform.GetChild(0).name;
        name5.text = GameObject.Find("GameManager").GetComponent<KGlobal>().AI[6].transform.GetChild(0).name;

        // Kill counts come from the same AI entries as the names above, which keeps each row's
        // name and number paired.
        killNu2.text = "击败:" + GameObject.Find("GameManager").GetComponent<KGlobal>().AI[9].GetComponent<AIBehaviour>().killnumber;
        killNu3.text = "击败:" + GameObject.Find("GameManager").GetComponent<KGlobal>().AI[8].GetComponent<AIBehaviour>().killnumber;
        killNu4.text = "击败:" + GameObject.Find("GameManager").GetComponent<KGlobal>().AI[7].GetComponent<AIBehaviour>().killnumber;
        killNu5.text = "击败:" + GameObject.Find("GameManager").GetComponent<KGlobal>().AI[6].GetComponent<AIBehaviour>().killnumber;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Back()
    {
        // The static counter survives the scene load, so the next scene's level label shows the
        // new number.
        KGlobal.levelnum++;
        // The integer overload excludes the upper bound, so the result is 1 to 7, each mapped to
        // scene XQs1 to XQs7.
        randomstage = Random.Range(1, 8);
        if (randomstage == 1)
        {
            SceneManager.LoadScene("XQs1");
        }
        else if (randomstage == 2)
        {
            SceneManager.LoadScene("XQs2");
        }
        else if (randomstage == 3)
        {
            SceneManager.LoadScene("XQs3");
        }
        else if (randomstage == 4)
        {
            SceneManager.LoadScene("XQs4");
        }
        else if (randomstage == 5)
        {
            SceneManager.LoadScene("XQs5");
        }
        else if (randomstage == 6)
        {
            SceneManager.LoadScene("XQs6");
        }
        else if (randomstage == 7)
        {
            SceneManager.LoadScene("XQs7");
        }
        else if (randomstage == 8)
        {
            SceneManager.LoadScene("XQs7");
        }
    }
}
