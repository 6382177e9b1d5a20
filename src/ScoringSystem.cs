/*
 * Keeps a first-to-five star score for two players and stores each count in PlayerPrefs, so Start
 * can redraw the stars already earned whenever this component starts. A round win adds to that
 * player's count and lights the matching star. Below five it calls NP to start the next round. At
 * five it shows the winner and calls GameEnd, which shows the end panel, an interstitial ad, the
 * reward object and the continue button. Mode 1 hides the second player's button and pays 100
 * coins when player one wins the match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoringSystem : MonoBehaviour
{
    public GameObject GetReward;


    public GameObject ButtonPlayerTwo;

    public List<GameObject> ScoreStarsPlayerOne;
    public List<GameObject> ScoreStarsPlayerTwo;
    public Sprite BlueStars, RedStars ;
    public GameObject P1Won, P2Won;

    public GameObject ContinueButton;

    public GameObject CoinSystemOnParty;

    /// <summary>
    /// Set only when player one reaches five. GameEnd reads it, so in mode 1 the end panel appears
    /// only after a player-one win.
    /// </summary>
    bool OverWin;

    private void Start()
    {
            // Replays the grow animation and colour for each star already earned: a stored score
            // of 3 lights indexes 0, 1 and 2. Scores reach 5, so each list needs at least five
            // stars.
            for (int index = 0; index < PlayerPrefs.GetInt("PlayerOneScore", 0); index++)
            {
                ScoreStarsPlayerOne[index].GetComponent<StarsBehaviour>().GrowTrig();
                ScoreStarsPlayerOne[index].GetComponent<Image>().sprite = BlueStars;
                
            }

            for (int index = 0; index < PlayerPrefs.GetInt("PlayerTwoScore", 0); index++)
        {
            ScoreStarsPlayerTwo[index].GetComponent<StarsBehaviour>().GrowTrig();
                ScoreStarsPlayerTwo[index].GetComponent<Image>().sprite = RedStars;
        }
        // Mode defaults to 1 when it was never set, so a first run hides player two's button.
        if (PlayerPrefs.GetInt("mode",1)==1)
        {
            ButtonPlayerTwo.SetActive(false);
        }
    }

    public void GameEnd()
    {
        // && binds tighter than ||, so this reads "mode 2, or mode 1 with OverWin". In mode 2 the
        // first child always shows; in mode 1 it shows only after player one wins.
        if (PlayerPrefs.GetInt("mode",1)==2 || PlayerPrefs.GetInt("mode", 1) == 1 && OverWin)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        CallShowAds();
        // The reward object shows only when VideoAppear is 1 and GameCourse is at least 3.
        // Otherwise it is hidden explicitly, so an earlier state does not carry over.
        if (GlobalValue.VideoAppear == 1 && PlayerPrefs.GetInt("GameCourse",0)>=3)
        {
            GetReward.SetActive(true);
        }
        else
        {
            GetReward.SetActive(false);
        }
        ContinueButton.SetActive(true);

    }

    /// <summary>
    /// Gets the running Android activity through UnityPlayer.currentActivity and calls its
    /// show_Inter_Ad method by name.
    /// </summary>
    private void CallShowAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("show_Inter_Ad");


    }

    public void NP()
    {
        StartCoroutine("NewParty");
    }

    /// <summary>
    /// Sets the camera size, then waits two real-time seconds, which slow motion in Time.timeScale
    /// does not stretch, before Global.StartGameButton begins the next round.
    /// </summary>
    IEnumerator  NewParty()
    {
        Camera.main.GetComponent<CameraFollow>().CameraSize = 3f;
        yield return new WaitForSecondsRealtime(2f);
        Camera.main.GetComponent<Global>().StartGameButton();
    }
    
    public void PlayerOneWinRound()
    {
        // The stored score goes up first, and the star index is the score minus one: going from 2
        // to 3 lights star 2.
        PlayerPrefs.SetInt("PlayerOneScore", PlayerPrefs.GetInt("PlayerOneScore",0) + 1);
        ScoreStarsPlayerOne[PlayerPrefs.GetInt("PlayerOneScore", 0) - 1].GetComponent<Image>().sprite = BlueStars;
        ScoreStarsPlayerOne[PlayerPrefs.GetInt("PlayerOneScore", 0)-1].GetComponent<StarsBehaviour>().GrowTrig();
        // Only an exact 5 ends the match; nothing in this class resets the stored score.
        if (PlayerPrefs.GetInt("PlayerOneScore",0)==5)
        {
            if (PlayerPrefs.GetInt("mode",1)==1)
            {
                // The 100 coins are saved before the counter animation starts.
                PlayerPrefs.SetInt("CoinNumber", PlayerPrefs.GetInt("CoinNumber", 0) + 100);
                CoinSystemOnParty.SetActive(true);
                CoinSystemOnParty.transform.GetChild(0).GetComponent<IncreaseToCoinNumber>().StartIncreasing();
            }
           
            P1Won.SetActive(true);
            // Must be set before GameEnd, which reads it.
            OverWin = true ;
            GameEnd();
        }
        else
        {
            NP();
        }
    }

    public void PlayerTwoWinRound()
    {
        // Works like PlayerOneWinRound but pays no coins and leaves OverWin unset, so in mode 1 a
        // player-two match win keeps the end panel's first child hidden.
        PlayerPrefs.SetInt("PlayerTwoScore", PlayerPrefs.GetInt("PlayerTwoScore", 0) + 1);
        ScoreStarsPlayerTwo[PlayerPrefs.GetInt("PlayerTwoScore", 0) - 1].GetComponent<Image>().sprite = RedStars;
        ScoreStarsPlayerTwo[PlayerPrefs.GetInt("PlayerTwoScore", 0)-1].GetComponent<StarsBehaviour>().GrowTrig();
        if (PlayerPrefs.GetInt("PlayerTwoScore", 0) == 5)
        {
            P2Won.SetActive(true);
            GameEnd();
        }
        else
        {
            NP();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
