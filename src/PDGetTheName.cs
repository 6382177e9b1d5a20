/*
 * Main menu controller that stores the typed player name, starts a random stage and requests a
 * rewarded video. It also cycles the selected character index in CurrentChar. Character selection
 * only writes PlayerPrefs, and PDDisableChar reads that value each frame to show the matching
 * model.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PDGetTheName : MonoBehaviour
{
    public GameObject Ui;

    public static int CurrentChar;

    public int OurCharacterNumber;

    private int randomstage;

    public Service service;

    public void GetInput(string name)
    {
        // Empty input rewrites the existing name, or the fixed default if none was saved, so
        // PDName always ends up set.
        if (name == string.Empty)
        {
            PlayerPrefs.SetString("PDName", PlayerPrefs.GetString("PDName", "外星狗"));
        }
        else
        {
            PlayerPrefs.SetString("PDName", name);
        }
        // Clears the Text on the Ui object after each submit.
        Ui.GetComponent<Text>().text = string.Empty;
        Debug.Log(PlayerPrefs.GetString("PDName", "外星狗"));
    }

    public void gotomainmenu()
    {
        SceneManager.LoadScene("WXGMainMenu");
        Destroy(GameObject.Find("AudioManager"));
    }

    public void StartButton()
    {
        // Integer Range excludes 7 and gives 1 to 6, one value per stage scene s1 to s6.
        randomstage = Random.Range(1, 7);
        if (randomstage == 1)
        {
            SceneManager.LoadScene("s1");
        }
        else if (randomstage == 2)
        {
            SceneManager.LoadScene("s2");
        }
        else if (randomstage == 3)
        {
            SceneManager.LoadScene("s3");
        }
        else if (randomstage == 4)
        {
            SceneManager.LoadScene("s4");
        }
        else if (randomstage == 5)
        {
            SceneManager.LoadScene("s5");
        }
        else if (randomstage == 6)
        {
            SceneManager.LoadScene("s6");
        }
    }

    public void VideoReward()
    {
        service.CallVideo(5);
    }

    public void RightButtonPlus()
    {
        // The index wraps around. With OurCharacterNumber 6, index 6 goes to 1, and
        // LeftButtonMinus sends 1 back to 6.
        if (PlayerPrefs.GetInt("CurrentChar", 1) < OurCharacterNumber)
        {
            PlayerPrefs.SetInt("CurrentChar", PlayerPrefs.GetInt("CurrentChar", 1) + 1);
        }
        else
        {
            PlayerPrefs.SetInt("CurrentChar", 1);
        }
    }

    public void LeftButtonMinus()
    {
        if (PlayerPrefs.GetInt("CurrentChar", 1) > 1)
        {
            PlayerPrefs.SetInt("CurrentChar", PlayerPrefs.GetInt("CurrentChar", 1) - 1);
        }
        else
        {
            PlayerPrefs.SetInt("CurrentChar", OurCharacterNumber);
        }
    }
}
