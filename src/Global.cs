/*
 * Drives the main menu and the mode-selection menus, keeping every choice in PlayerPrefs so the
 * level scenes can read it later. Start sets up the UI according to the active scene name. The
 * arrow-button methods cycle the level index "CurrentScene" and the character indices
 * "CurrentPlayerOne"/"CurrentPlayerTwo" through 1-based ranges that wrap around, and each
 * refreshes its preview sprite from the matching 0-based list. A character counts as unlocked when
 * the key "Char" plus its index holds a nonzero value; a locked character shows a padlock, which
 * Buy clears and StartGameButton checks before loading a random variant of the chosen level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Global : MonoBehaviour {

    /// <summary>
    /// Reward button, shown in the menus only when GlobalValue.VideoAppear is 1.
    /// </summary>
    public GameObject GetReward;
    public GameObject GmCourse;
    /// <summary>
    /// Upper bound for the wrap-around in NextScene and PreviousScene; it must not exceed the count
    /// of OurScene, or the preview lookup goes out of range.
    /// </summary>
    public int OurSceneNumber;
    /// <summary>
    /// Upper bound for the character wrap-around; it must not exceed the count of OurChar for the
    /// same reason.
    /// </summary>
    public int OurPlayerNumber;
    /// <summary>
    /// Level preview sprites indexed by CurrentScene minus one, so entry 0 is level 1.
    /// </summary>
    public List<Sprite> OurScene = new List<Sprite>();
    public GameObject SceneImage;
    public GameObject PlayerOneImage;
    public GameObject PlayerTwoImage;
    public List<Sprite> OurChar = new List<Sprite>();
    /// <summary>
    /// Button whose first child carries both the PriceHandler holding the price and the Text label
    /// that shows it.
    /// </summary>
    public GameObject BuyAndPriceButton;
    public GameObject CantBuy;
    /// <summary>
    /// Padlock overlay for player one's character; StartGameButton refuses to start a match while
    /// it is active.
    /// </summary>
    public GameObject PadLock;
    public GameObject PadLockP2;
    public GameObject CoinNumber;
    /// <summary>
    /// Object whose CantPlayBehav is triggered when a padlock blocks StartGameButton.
    /// </summary>
    public GameObject CantPlay;

    // Use this for initialization
    public static bool GameStart;
	void Start () {
        if(SceneManager.GetActiveScene().name=="JYMainMenu")
        {
            // The same VideoAppear test for the reward button is repeated for each menu scene
            // below.
            if (GlobalValue.VideoAppear == 1)
            {
                GetReward.SetActive(true);
            }
            else
            {
                GetReward.SetActive(false);
            }
        }
        // Character 1 is marked unlocked on every start, so the default selection never shows a
        // padlock.
        PlayerPrefs.SetInt("Char1", 1);
        GameStart = true;
        // StartGameButton increments GameCourse each time a game starts from a mode menu, so this
        // panel keeps appearing until three games have been started that way; GmCourse may be
        // unassigned in scenes that lack the panel.
        if (PlayerPrefs.GetInt("GameCourse",0) <3 && GmCourse != null)
        {
            GmCourse.SetActive(true);

        }
        // Lets the persistent music player mute itself outside the menu scenes.
        JYGameBGM.instance.Music();
        // The menu scene names tested in this file contain no uppercase S and Contains is
        // case-sensitive, so this branch applies to level scenes such as "S3-1".
        if (SceneManager.GetActiveScene().name.Contains("S"))
        {
            if (GlobalValue.AllSoundPlay == false)
            {
                this.gameObject.GetComponent<AudioSource>().volume = 1.0f;
            }
            else
            {
                this.gameObject.GetComponent<AudioSource>().volume = 0.0f;
            }
        }
        if (SceneManager.GetActiveScene().name=="1PlayerModeMenu" )
        {
            if (GlobalValue.VideoAppear == 1)
            {
                GetReward.SetActive(true);
            }
            else
            {
                GetReward.SetActive(false);
            }
            // PlayerTwoController reads mode 1 and gives the opponent a random skin instead of a
            // second player's choice.
            PlayerPrefs.SetInt("mode", 1);
            PlayerPrefs.SetInt("PlayerOneScore", 0);
            PlayerPrefs.SetInt("PlayerTwoScore", 0);
            // Stored indices are 1-based with a default of 1, hence the minus one for the list
            // lookup.
            SceneImage.GetComponent<Image>().sprite = OurScene[(PlayerPrefs.GetInt("CurrentScene",1)-1)];
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[( PlayerPrefs.GetInt("CurrentPlayerOne",1)-1)];
            // The price label is set for the current character whether or not that character is
            // locked.
            SetPrices();
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne",1).ToString(), 0) == 0)
            {
                Camera.main.GetComponent<Global>().PadLock.SetActive(true);
            }
        }
        else if(SceneManager.GetActiveScene().name=="2PlayerModeMenu")
        {
            if (GlobalValue.VideoAppear == 1)
            {
                GetReward.SetActive(true);
            }
            else
            {
                GetReward.SetActive(false);
            }
            PlayerPrefs.SetInt("mode", 2);
            PlayerPrefs.SetInt("PlayerOneScore", 0);
            PlayerPrefs.SetInt("PlayerTwoScore", 0);
            SceneImage.GetComponent<Image>().sprite = OurScene[(PlayerPrefs.GetInt("CurrentScene",1)-1)];
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[(PlayerPrefs.GetInt("CurrentPlayerOne",1)-1)];
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[(PlayerPrefs.GetInt("CurrentPlayerTwo",1)-1)];
            // Only one padlock is raised here: player two's character is checked only when player
            // one's is unlocked.
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne", 1).ToString(), 0) == 0)
            {
                Camera.main.GetComponent<Global>().PadLock.SetActive(true);
            }
            else if(PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo", 1).ToString(), 0) == 0)
            {
                Camera.main.GetComponent<Global>().PadLockP2.SetActive(true);
            }
        }
           
    }

    /// <summary>
    /// Advances the level index, wrapping from OurSceneNumber back to 1; with OurSceneNumber 3 the
    /// sequence runs 1, 2, 3, 1.
    /// </summary>
    public void NextScene()
    {
        if(PlayerPrefs.GetInt("CurrentScene",1) < OurSceneNumber)
        {
            PlayerPrefs.SetInt("CurrentScene",PlayerPrefs.GetInt("CurrentScene",1) + 1);
            SceneImage.GetComponent<Image>().sprite = OurScene[(PlayerPrefs.GetInt("CurrentScene",1) - 1)];

        }
        else
        {
            PlayerPrefs.SetInt("CurrentScene",1);
            SceneImage.GetComponent<Image>().sprite = OurScene[(PlayerPrefs.GetInt("CurrentScene",1) - 1)];

        }
    }

    /// <summary>
    /// Mirror of NextScene: stepping back from 1 wraps to OurSceneNumber.
    /// </summary>
    public void PreviousScene()
    {
        if (PlayerPrefs.GetInt("CurrentScene",1) > 1)
        {
            PlayerPrefs.SetInt("CurrentScene",PlayerPrefs.GetInt("CurrentScene",1) - 1);
            SceneImage.GetComponent<Image>().sprite = OurScene[(PlayerPrefs.GetInt("CurrentScene",1) - 1)];
        }
        else
        {
            PlayerPrefs.SetInt("CurrentScene",OurSceneNumber);
            SceneImage.GetComponent<Image>().sprite = OurScene[(PlayerPrefs.GetInt("CurrentScene",1) - 1)];

        }
    }

    /// <summary>
    /// Unlocks player one's current character through the first of three paths whose condition
    /// holds.
    /// </summary>
    public void Buy()
    {
        // When video rewards are on, a video is requested and the character is unlocked at once,
        // with no coin check or charge, and the buy button is left as it is.
        if(GlobalValue.VideoAppear==1)
        {
            this.gameObject.GetComponent<Service>().CallVideo(3);
            PlayerPrefs.SetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne",1).ToString(), 1);
            PadLock.SetActive(false);
        }
        else if (BuyAndPriceButton.transform.GetChild(0).GetComponent<PriceHandler>().CurrentCharPrice <= PlayerPrefs.GetInt("CoinNumber",0))
        {
            // The price comes from the PriceHandler on the button's first child, as last written
            // by SetPrices; for example, price 200 with 350 coins leaves 150.
            PlayerPrefs.SetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne",1).ToString(), 1);
            PadLock.SetActive(false);
            BuyAndPriceButton.SetActive(false);
            PlayerPrefs.SetInt("CoinNumber",PlayerPrefs.GetInt("CoinNumber",0) - BuyAndPriceButton.transform.GetChild(0).GetComponent<PriceHandler>().CurrentCharPrice);
            // Refreshes the coin display so it shows the reduced balance.
            CoinNumber.GetComponent<CoinNumber>().RefreshMoney();
        }
        else
        {
            // With too few coins, a toast is shown through the Android activity's showToast
            // method, then the CantBuy feedback is played.
            AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject>("currentActivity");
            jo2.Call("showToast", new object[] { "金币不足" });
            CantBuy.GetComponent<CantBuyBehaviour>().CantBuy();
        }
    }

    /// <summary>
    /// The price grows by 100 per character index: character 1 costs 0 and character 4 costs 300.
    /// Both the stored price and its Text label live on the same child.
    /// </summary>
    public void SetPrices()
    {
        BuyAndPriceButton.transform.GetChild(0).GetComponent<PriceHandler>().CurrentCharPrice = (PlayerPrefs.GetInt("CurrentPlayerOne", 1) - 1) * 100;
        BuyAndPriceButton.transform.GetChild(0).GetComponent<Text>().text = BuyAndPriceButton.transform.GetChild(0).GetComponent<PriceHandler>().CurrentCharPrice.ToString();
    }

    

    /// <summary>
    /// Steps player one's character forward, wrapping to 1, then syncs the padlock and, in the
    /// one-player menu only, the buy button and price.
    /// </summary>
    public void NextPlayerOneChar()
    {
        if(PlayerPrefs.GetInt("CurrentPlayerOne",1) < OurPlayerNumber)
        {
            PlayerPrefs.SetInt("CurrentPlayerOne",PlayerPrefs.GetInt("CurrentPlayerOne",1) + 1);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[(PlayerPrefs.GetInt("CurrentPlayerOne",1) - 1)];
            // The lock test reads the "Char" key for the new index; a missing key defaults to 0,
            // which means locked.
            if(PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne",1).ToString(),0)==0)
            {
                PadLock.SetActive(true);
                if(SceneManager.GetActiveScene().name=="1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    // The price is recomputed only when the buy button is shown.
                    SetPrices();
                }

            }
            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
        else
        {
            // Past OurPlayerNumber the index wraps back to 1.
            PlayerPrefs.SetInt("CurrentPlayerOne",1);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[( PlayerPrefs.GetInt("CurrentPlayerOne",1)-1)];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne",1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }

            }
            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Same as NextPlayerOneChar but stepping backward; from 1 it wraps to OurPlayerNumber.
    /// </summary>
    public void PreviousPlayerOneChar()
    {
        if (PlayerPrefs.GetInt("CurrentPlayerOne",1) > 1)
        {
            PlayerPrefs.SetInt("CurrentPlayerOne",PlayerPrefs.GetInt("CurrentPlayerOne",1) - 1);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[(PlayerPrefs.GetInt("CurrentPlayerOne",1) - 1)];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne",1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }

            }
            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerOne",OurPlayerNumber);
            PlayerOneImage.GetComponent<Image>().sprite = OurChar[(PlayerPrefs.GetInt("CurrentPlayerOne",1) - 1)];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerOne",1).ToString(), 0) == 0)
            {
                PadLock.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }

            }
            else
            {
                PadLock.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Player two's counterpart of NextPlayerOneChar, toggling PadLockP2 instead of PadLock.
    /// </summary>
    public void NextPlayerTwoChar()
    {
        if (PlayerPrefs.GetInt("CurrentPlayerTwo",1) < OurPlayerNumber)
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo",PlayerPrefs.GetInt("CurrentPlayerTwo",1) + 1);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[(PlayerPrefs.GetInt("CurrentPlayerTwo",1) - 1)];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo",1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }

            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo",1);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[(PlayerPrefs.GetInt("CurrentPlayerTwo",1) - 1)];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo",1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }

            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Backward step for player two, wrapping from 1 to OurPlayerNumber.
    /// </summary>
    public void PreviousPlayerTwoChar()
    {
        if (PlayerPrefs.GetInt("CurrentPlayerTwo",1) > 1)
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo",PlayerPrefs.GetInt("CurrentPlayerTwo",1) - 1);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[(PlayerPrefs.GetInt("CurrentPlayerTwo",1) - 1)];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo",1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }

            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
        else
        {
            PlayerPrefs.SetInt("CurrentPlayerTwo",OurPlayerNumber);
            PlayerTwoImage.GetComponent<Image>().sprite = OurChar[( PlayerPrefs.GetInt("CurrentPlayerTwo",1)-1)];
            if (PlayerPrefs.GetInt("Char" + PlayerPrefs.GetInt("CurrentPlayerTwo",1).ToString(), 0) == 0)
            {
                PadLockP2.SetActive(true);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(true);
                    SetPrices();
                }

            }
            else
            {
                PadLockP2.SetActive(false);
                if (SceneManager.GetActiveScene().name == "1PlayerModeMenu")
                {
                    BuyAndPriceButton.SetActive(false);
                }
            }
        }
    }


    /// <summary>
    /// The scene names loaded by these three buttons must match the names that Start tests.
    /// </summary>
    public void MainMenuButton()
    {
        SceneManager.LoadScene("JYMainMenu");
    }

    public void TwoPlayerMode()
    {
        SceneManager.LoadScene("2PlayerModeMenu");
    }

    public void OnePlayerMode()
    {
        SceneManager.LoadScene("1PlayerModeMenu");
    }

    /// <summary>
    /// Starts a match. From a mode menu it refuses while any padlock is active and counts the start
    /// in GameCourse; from any other scene it loads at once.
    /// </summary>
    public void StartGameButton()
    {
        if(SceneManager.GetActiveScene().name=="1PlayerModeMenu" || SceneManager.GetActiveScene().name=="2PlayerModeMenu")
        {
            // Either padlock blocks the start, so in two-player mode both chosen characters must
            // be unlocked.
            if (PadLock.activeInHierarchy || PadLockP2.activeInHierarchy)
            {
                CantPlay.GetComponent<CantPlayBehav>().cantplay();
            }
            else
            {
                PlayerPrefs.SetInt("GameCourse", PlayerPrefs.GetInt("GameCourse", 0) + 1);
                // Level index 2 maps to the S3 scenes, 1 to S2 and 3 to S1; any other value loads
                // nothing.
                if ((PlayerPrefs.GetInt("CurrentScene", 1) == 2))
                {
                    // Integer Random.Range excludes its upper bound, so this yields 1, 2 or 3, one
                    // per S3 variant.
                    int RanNumber = Random.Range(1, 4);
                    if (RanNumber == 1)
                    {
                        SceneManager.LoadScene("S3-1");
                    }
                    else if (RanNumber == 2)
                    {
                        SceneManager.LoadScene("S3-2");
                    }
                    else if (RanNumber == 3)
                    {
                        SceneManager.LoadScene("S3-3");
                    }
                }
                else if ((PlayerPrefs.GetInt("CurrentScene", 1) == 1))
                {
                    // Yields 1 or 2, choosing between the two S2 variants.
                    int RanNumber = Random.Range(1, 3);
                    if (RanNumber == 1)
                    {
                        SceneManager.LoadScene("S2-1");
                    }
                    else if (RanNumber == 2)
                    {
                        SceneManager.LoadScene("S2-2");
                    }
                }
                else if ((PlayerPrefs.GetInt("CurrentScene", 1) == 3))
                {
                    int RanNumber = Random.Range(1, 3);
                    if (RanNumber == 1)
                    {
                        SceneManager.LoadScene("S1-1");
                    }
                    else if (RanNumber == 2)
                    {
                        SceneManager.LoadScene("S1-2");
                    }
                }
            }
           
            
        }
        else
        {
            // Same level mapping as above, without padlock checks or GameCourse counting.
            if (PlayerPrefs.GetInt("CurrentScene", 1) == 2)
            {
                int RanNumber = Random.Range(1, 4);
                if (RanNumber == 1)
                {
                    SceneManager.LoadScene("S3-1");
                }
                else if (RanNumber == 2)
                {
                    SceneManager.LoadScene("S3-2");
                }
                else if (RanNumber == 3)
                {
                    SceneManager.LoadScene("S3-3");
                }
            }
            else if (PlayerPrefs.GetInt("CurrentScene", 1) == 1)
            {
                int RanNumber = Random.Range(1, 3);
                if (RanNumber == 1)
                {
                    SceneManager.LoadScene("S2-1");
                }
                else if (RanNumber == 2)
                {
                    SceneManager.LoadScene("S2-2");
                }
            }
            else if (PlayerPrefs.GetInt("CurrentScene", 1) == 3)
            {
                int RanNumber = Random.Range(1, 3);
                if (RanNumber == 1)
                {
                    SceneManager.LoadScene("S1-1");
                }
                else if (RanNumber == 2)
                {
                    SceneManager.LoadScene("S1-2");
                }
            }
        }
       
    }


    /// <summary>
    /// Asks the Android activity to show an ad video through its show_Inter_Video_Ad method,
    /// passing num through unchanged.
    /// </summary>
    public void ToCallVideo(int num)
    {
        AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject>("currentActivity");
        jo2.Call("show_Inter_Video_Ad", new object[] { num });
    }
}
