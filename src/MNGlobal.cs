/*
 * Runs both the menu and the match, choosing between them by scene name in Start. In the match it
 * starts a 90-second countdown that re-ranks the players every other second and, at zero, wins or
 * loses by who ranks first. Meanwhile ChildBehaviourAi adjusts NumberOfPlayers and the kill texts
 * and may call GameWin earlier. In the menu it cycles the selected character, stored 1-based in
 * PlayerPrefs under CurrentChar, and DDD shows the lock state and unlocks a character once the
 * persisted MyKilled total meets its CurrentReNum entry.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MNGlobal : MonoBehaviour {
    /// <summary>
    /// Read by MNAiControl to stop the agents and by ChildBehaviourAi before calling GameWin.
    /// GameOver and GameWin clear it.
    /// </summary>
    public static bool gameStart = true;
    public static int timer = 5;

    public GameObject lockImage;
    public GameObject newImage;
    public GameObject GetVideotoReward;
    /// <summary>
    /// Kill requirement per character, indexed by CurrentChar - 1. Index 0 is never checked.
    /// </summary>
    public int[] CurrentReNum;
    public Text CurrentNum;
    public Text CurrentRequire;
    public Text CurrentLevel;

    public Text timerText;
    public Text currentName;
    public Text allKilled;
    public Text myKilled;
    public int NumberOfPlayers;
    public int NumberOfMykilled;
    public GameObject first;
    public GameObject second;
    public GameObject third;
    public GameObject fourth;
    public GameObject Fifth;

    //Player Character Changer
    public int OurCharacterNumber;
    /// <summary>
    /// Sorted in place by RankRefresh, so the last element is the current leader. It needs at least
    /// five entries.
    /// </summary>
    public GameObject[] OurPlayers;
    public List<Sprite> OurCharacterSprites;

    //actors
    public GameObject YouWon;
    public GameObject YouLose;
    public GameObject TapToContinue;
    public GameObject GetVideo;
    public GameObject PLayerMainMenu;
    /// <summary>
    /// Lets CallShowAds fire only once per match started through starttimer.
    /// </summary>
    bool isOneGame;
    // Use this for initialization
    void Start () {
        NumberOfMykilled = 0;
        Application.targetFrameRate = 60;
        // Match-scene setup. Every other scene is treated as the menu.
        if (SceneManager.GetActiveScene().name == "MNSampleScene") {
            CurrentLevel.text = "第 "+ PlayerPrefs.GetInt("CurrentLevel",1)+ " 关";
            gameStart = true;
            timer = 90;

            starttimer();
        }
        else {

            if (GlobalValue.VideoAppear == 1) {
                GetVideotoReward.SetActive(true);
            } else {
                GetVideotoReward.SetActive(false);
            }
            if (PlayerPrefs.GetString("MNName") == string.Empty) {
                PlayerPrefs.SetString("MNName", "迷你");
            }
            currentName.text = PlayerPrefs.GetString("MNName");
            DDD();
            // Every menu preview child shows the selected character's sprite.
            for (int i = 0; i < PLayerMainMenu.transform.childCount; i++) {
                PLayerMainMenu.transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            }
        }
    }

    public void starttimer() {
        isOneGame = true;
        StartCoroutine("StartTimer");
    }

    public void GetInput(string name) {
        if (name == string.Empty) {
            PlayerPrefs.SetString("MNName", "迷你");

        } else {
            PlayerPrefs.SetString("MNName", name);
        }
    }

    public void startgame() {
       
        // Character index 0 is always playable. Any other index needs the PlayerPrefs key UnLock
        // plus that index set to 1; for example, CurrentChar 3 checks UnLock2.
        if (PlayerPrefs.GetInt("UnLock" + (PlayerPrefs.GetInt("CurrentChar", 1) - 1)) == 1 || PlayerPrefs.GetInt("CurrentChar", 1) - 1 == 0) {
            SceneManager.LoadScene("MNSampleScene");
        } else {
          // Otherwise the refusal is shown as a toast through the Android current activity.
          AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                AndroidJavaObject   jo=jc.GetStatic<AndroidJavaObject>("currentActivity");

                jo.Call("showToast","该玩具未解锁");
        }
    }

    public void TapToContinueF() {
        SceneManager.LoadScene("MNMainMenu");
    }

    public void GameOver() {
        CallShowAds();

        // Clearing gameStart halts AI movement and the knockout win check.
        gameStart = false;
        YouLose.GetComponent<MessageBehaviour>().trig();
        TapToContinue.SetActive(true);
        if (GlobalValue.VideoAppear == 1) {
            GetVideo.SetActive(true);
        }
    }

    private void CallShowAds() {
        if (isOneGame) {
            isOneGame = false;
                                AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject   jo=jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("show_Inter_Ad");
        }
    }

    public void GameWin() {
        CallShowAds();

        gameStart = false;
        YouWon.GetComponent<MessageBehaviour>().trig();
        TapToContinue.SetActive(true);
        // Only a win advances the stored level, which is shown at the next match start.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel", 1) + 1);
        if (GlobalValue.VideoAppear == 1) {
            GetVideo.SetActive(true);
        }
    }

    /// <summary>
    /// Orders players by toy count, which is the child count of each player's first child, with
    /// nulls first. The ascending order puts the player with the most toys last.
    /// </summary>
    int rankcomparison(GameObject a,GameObject b) {
        if (a == null)
            return b == null ? 0 : -1;
        if (b == null)
            return 1;
        int aToys = a.transform.GetChild(0).transform.childCount;
        int bToys = b.transform.GetChild(0).transform.childCount;
        return aToys.CompareTo(bToys);
    }

    public void RankRefresh() {
        // For example, toy counts 3,7,1,5,2,9 sort to 1,2,3,5,7,9. The first line then takes the
        // name from the 9-toy player's second child's NamePosition, followed by (9).
        System.Array.Sort(OurPlayers, rankcomparison);

        first.GetComponent<Text>().text = "1 - "+ OurPlayers[OurPlayers.Length-1].transform.GetChild(1).GetComponent<NamePosition>().name+" ("+ OurPlayers[OurPlayers.Length-1].transform.GetChild(0).childCount+")";
        second.GetComponent<Text>().text = "2 - " + OurPlayers[OurPlayers.Length-2].transform.GetChild(1).GetComponent<NamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 2].transform.GetChild(0).childCount + ")";
        third.GetComponent<Text>().text = "3 - " + OurPlayers[OurPlayers.Length-3].transform.GetChild(1).GetComponent<NamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 3].transform.GetChild(0).childCount + ")";
        fourth.GetComponent<Text>().text = "4 - " + OurPlayers[OurPlayers.Length-4].transform.GetChild(1).GetComponent<NamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 4].transform.GetChild(0).childCount + ")";
        Fifth.GetComponent<Text>().text = "5 - " + OurPlayers[OurPlayers.Length-5].transform.GetChild(1).GetComponent<NamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 5].transform.GetChild(0).childCount + ")";
    }

    public void DDD() {
        // Character index 0 needs no unlock, so its counter and requirement texts are blanked.
        if (PlayerPrefs.GetInt("CurrentChar", 1) - 1 == 0) {
            CurrentNum.text =string.Empty;
            lockImage.SetActive(false);
            newImage.SetActive(false);
            CurrentRequire.text = string.Empty;

        } else {
            // Shows progress as MyKilled over the requirement, for example 6/ 10.
            CurrentNum.text = PlayerPrefs.GetInt("MyKilled", 0) + "/ " + CurrentReNum[PlayerPrefs.GetInt("CurrentChar", 1) - 1];

            if (PlayerPrefs.GetInt("UnLock" + (PlayerPrefs.GetInt("CurrentChar", 1) - 1)) == 1) {
                lockImage.SetActive(false);
                newImage.SetActive(false);
                CurrentRequire.text =string.Empty;
            } else if (PlayerPrefs.GetInt("UnLock" + (PlayerPrefs.GetInt("CurrentChar", 1) - 1)) == 0 && PlayerPrefs.GetInt("MyKilled", 0) < CurrentReNum[PlayerPrefs.GetInt("CurrentChar", 1) - 1]) {
                lockImage.SetActive(true);
                newImage.SetActive(false);
                CurrentRequire.text = "累计击杀"+ CurrentReNum[PlayerPrefs.GetInt("CurrentChar", 1) - 1] +"个敌人解锁";
            } else if (PlayerPrefs.GetInt("UnLock" + (PlayerPrefs.GetInt("CurrentChar", 1) - 1)) == 0 && PlayerPrefs.GetInt("MyKilled", 0) >= CurrentReNum[PlayerPrefs.GetInt("CurrentChar", 1) - 1]) {
                // Reaching the requirement persists the UnLock flag, so the new badge shows only
                // on this first pass and later calls take the unlocked branch above. For example,
                // requirement 10 with MyKilled 12 and flag 0 lands here.
                lockImage.SetActive(false);
                newImage.SetActive(true);
                CurrentRequire.text = "累计击杀"+ CurrentReNum[PlayerPrefs.GetInt("CurrentChar", 1) - 1] +"个敌人解锁";
                PlayerPrefs.SetInt("UnLock" + (PlayerPrefs.GetInt("CurrentChar", 1) - 1), 1);
                PlayerPrefs.SetInt("CurrentUnlock", PlayerPrefs.GetInt("CurrentChar", 1) - 1);
            }
        }
    }

    public void RightButtonPlus() {
        // Wraps from OurCharacterNumber back to 1, while LeftButtonMinus wraps the other way.
        if (PlayerPrefs.GetInt("CurrentChar", 1) <OurCharacterNumber) {
            PlayerPrefs.SetInt("CurrentChar", PlayerPrefs.GetInt("CurrentChar", 1) + 1);
            for (int i = 0; i < PLayerMainMenu.transform.childCount; i++) {
                PLayerMainMenu.transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            }
        } else {
            PlayerPrefs.SetInt("CurrentChar",1);
            for (int i = 0; i < PLayerMainMenu.transform.childCount; i++) {
                PLayerMainMenu.transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            }
        }
        DDD();
    }

    public void LeftButtonMinus() {
        if (PlayerPrefs.GetInt("CurrentChar", 1) > 1) {
            PlayerPrefs.SetInt("CurrentChar", PlayerPrefs.GetInt("CurrentChar", 1) - 1);
            for (int i = 0; i < PLayerMainMenu.transform.childCount; i++) {
                PLayerMainMenu.transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            }
        } else {
            PlayerPrefs.SetInt("CurrentChar", OurCharacterNumber);
            for (int i = 0; i < PLayerMainMenu.transform.childCount; i++) {
                PLayerMainMenu.transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            }
        }
        DDD();
    }
 
    IEnumerator StartTimer()
    {
        // Each run waits one second and then restarts itself by name instead of looping.
        yield return new WaitForSeconds(1);
        // A match that GameWin or GameOver has already ended stops its clock here.
        if (!gameStart) yield break;
        // Even seconds re-rank the players. Because 0 is even, the ranking is refreshed on the
        // same tick on which the result is decided.
        if (timer % 2 == 0) {
            RankRefresh();
        }
        if (timer > 0) {
            timer--;
            // Integer division gives whole minutes, so 75 shows as 1 : 15.
            timerText.text = Mathf.Floor(timer / 60).ToString("0") + " : " + (timer % 60).ToString("00");
            StartCoroutine("StartTimer");
        } else if (timer == 0) {
            // The match is won only if the top-ranked entry is tagged Player.
            if (OurPlayers[OurPlayers.Length - 1].tag == "Player") {
                GameWin();
            } else {
                GameOver();
            }
        }
    }
}
