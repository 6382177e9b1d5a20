/*
 * Runs the menu and match flow of the game for three scenes, branching everywhere on the active
 * scene's name: "MainMenu" handles coins, name and character locks; "SampleScene" is the solo
 * match; "TEAM" is the two-alliance match. Start seeds spawned children and launches a one-second
 * timer coroutine that re-starts itself by name each tick, refreshing the leaderboard on even
 * seconds and starting gameend when the count reaches zero. gameend freezes AI agents, pays coins
 * into PlayerPrefs and opens the menu. The static timer and gameStart fields outlive scene loads,
 * so Start resets them each time a scene opens.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class IXMEDEXGlobal : MonoBehaviour {

    public GameObject EndWatch;
    /// <summary>
    /// Shared countdown in whole seconds; the gameplay branches of Start overwrite the initial 5
    /// with 115 before any tick reads it.
    /// </summary>
    public static int timer = 5;
    int _Coin = 0;

    public Text nameText;
    public GameObject GetAward;
    public Text CoinShowText;
    public Text LockText;
    /// <summary>
    /// False once a match has ended; Update then zooms the camera out. Start sets it back to true
    /// on every scene load.
    /// </summary>
    public static bool gameStart = true;
	public GameObject FirstStart, Arrow;
    public List<Sprite> EyeOpened = new List<Sprite>();
    public List<Sprite> EyeClosed = new List<Sprite>();
    public List<Sprite> EyeHappy = new List<Sprite>();
    public List<Sprite> Tail = new List<Sprite>();
    public GameObject Fjoy,ObjHand,ObjText1;
    public int CurrentScore = 0;
    /// <summary>
    /// Highest character index. Selection cycles over 1..OurCharacterNumber and index 1 counts as
    /// always unlocked.
    /// </summary>
    public int OurCharacterNumber = 3;
    public List<GameObject> Space = new List<GameObject>();
    public Text timerText, Score;
    public GameObject[] RankingText;
    /// <summary>
    /// Leaderboard rows: each one's child 0 holds the "rank: name (count)" Text and child 1 holds
    /// the "X" + count Text.
    /// </summary>
    public GameObject first, second, third, four, five,six,seven,eight,nine,ten;
    /// <summary>
    /// Competitors, sorted in place by RankRefresh in ascending saved-tail order. Each one's child
    /// 0 / child 0 carries HeadBehaviour and one level deeper carries IXMEDEXNamePosition.
    /// OurPlayers[0] is read as the local player in team mode.
    /// </summary>
    public GameObject[] OurPlayers;


    public GameObject mainmenu;
    public GameObject Childs;
    public GameObject playermainmenu;
    public int StartingchildinTeamScene;
    public int StartingchildinSoloScene;
    /// <summary>
    /// Team totals shown by RankRefreshT; Start zeroes them only in the "TEAM" scene.
    /// </summary>
    public static int Alliance, Enemy;
    public GameObject timeleftText;
    public GameObject timeLEFTIMAGE;

    // Use this for initialization
    void Start()
    {
        gameStart = true;
        // Caps the frame rate, which also sets the per-frame step of the camera lerp in Update.
        Application.targetFrameRate = 60;
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            if (GlobalValue.VideoAppear == 1)
            {
                GetAward.SetActive(true);
            }
            else { GetAward.SetActive(false); }

            // A character counts as locked when its "CurrentCharlock" + index key is 0 (missing
            // reads as 0) and its index is not 1. Example: character 2 with no stored key shows
            // the 100 price.
            if ((PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar", 1), 0) == 0) && (PlayerPrefs.GetInt("CurrentChar", 1) != 1))
            {
                LockText.gameObject.SetActive(true);
                LockText.text = "100";
            }
            else{
                LockText.gameObject.SetActive(false);
            }
            _Coin = PlayerPrefs.GetInt("Coin", 0);
            CoinShowText.text = _Coin.ToString();
            // A zero or missing "IXMEDEXFirstGame" flag marks a first run and shows the FirstStart
            // and Arrow objects.
            if (PlayerPrefs.GetInt("IXMEDEXFirstGame", 0)==0)
            {
                FirstStart.SetActive(true);
                Arrow.SetActive(true);
            }
            // A stored empty name, or none, is replaced with the same default that GetInput uses,
            // so nameText never ends up blank.
            if(PlayerPrefs.GetString("IXMEDEXName") == string.Empty)
            {
                PlayerPrefs.SetString("IXMEDEXName","小可爱");
            }
            nameText.text = PlayerPrefs.GetString("IXMEDEXName");
        }
        if(SceneManager.GetActiveScene().name == "SampleScene")
        {
            // On a first run, Fjoy is hidden and ObjHand and ObjText1 are shown. GetInt without a
            // default returns 0 for a missing key, so this also matches a fresh install.
            if (PlayerPrefs.GetInt("IXMEDEXFirstGame") == 0)
            {
                Fjoy.SetActive(false);
                ObjHand.SetActive(true);
                ObjText1.SetActive(true);
            }

            timer = 115;
            starttimer();

            // The loop starts at 1, so it spawns one fewer child than the setting. Example:
            // StartingchildinSoloScene = 20 places 19 children within radius 80, then the spawner
            // coroutine keeps adding more.
            for (int i = 1; i < StartingchildinSoloScene; i++)
            {
                Instantiate(Childs, GetRandomPoint(80), Quaternion.Euler(0, 0, 0));
            }
            StartCoroutine("instantiateCHILD");
            
        }
        else if (SceneManager.GetActiveScene().name == "TEAM")
        {

            timer = 115;
            Alliance = Enemy = 0;
            starttimert();

            // Team seeding follows the same count-minus-one rule but uses a tighter radius of 40.
            for (int i = 1; i < StartingchildinTeamScene; i++)
            {
                Instantiate(Childs, GetRandomPoint(40), Quaternion.Euler(0, 0, 0));
            }

            StartCoroutine("instantiateCHILD");
        }

    }
    public void manimen()
    {
        SceneManager.LoadScene("MainMenu");
    }
    public void starttimer()
    {
        StartCoroutine("StartTimer");
    }
    public void starttimert()
    {
        StartCoroutine("StartTimerTeam");
    }

    /// <summary>
    /// Runs once when a countdown reaches zero. Order matters here: the coroutine must be stopped
    /// before gameStart turns false, which lets Update zoom the camera. The solo ranking reads the
    /// OurPlayers order left by the RankRefresh that ran in the same final tick.
    /// </summary>
    IEnumerator gameend()
    {

        // Every object tagged "Ai" must carry a NavMeshAgent on child 0. Zeroing velocity before
        // disabling the agent halts motion that is already under way.
        foreach (GameObject a in GameObject.FindGameObjectsWithTag("Ai"))
        {
            a.transform.GetChild(0).GetComponent<NavMeshAgent>().velocity = Vector3.zero;
            a.transform.GetChild(0).GetComponent<NavMeshAgent>().enabled = false;

        }
        if (SceneManager.GetActiveScene().name == "TEAM")
        {
            // Moves the first three team rows to top-centre anchors and then 80 units lower for
            // the end-of-match layout.
            first.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1f);
            first.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1f);
            second.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1f);
            second.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1f);
            third.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1f);
            third.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1f);

            first.GetComponent<RectTransform>().localPosition = new Vector3(0, first.GetComponent<RectTransform>().localPosition.y - 80f, 0);
            second.GetComponent<RectTransform>().localPosition = new Vector3(0, second.GetComponent<RectTransform>().localPosition.y - 80f, 0);
            third.GetComponent<RectTransform>().localPosition = new Vector3(0, third.GetComponent<RectTransform>().localPosition.y - 80f, 0);
            // Hides children 1 and 2 of whichever row shows the enemy alliance. This mirrors
            // RankRefreshT: enemy in first place only when it is strictly ahead, and ties go to
            // the alliance.
            if (Enemy > Alliance)
            {
                first.transform.GetChild(1).gameObject.SetActive(false);
                first.transform.GetChild(2).gameObject.SetActive(false);
            }
            else
            {
                second.transform.GetChild(1).gameObject.SetActive(false);
                second.transform.GetChild(2).gameObject.SetActive(false);
            }

            // Team reward adds the local player's saved tail count to the stored coin total.
            _Coin = PlayerPrefs.GetInt("Coin") + OurPlayers[0].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;
            PlayerPrefs.SetInt("Coin", _Coin);

            GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(false);

        }
        gameStart = false;
        StopCoroutine("instantiateCHILD");
        for (int x = 0; x < OurPlayers.Length; x++)
        {
            // Moves a nested child of each competitor far off-screen to x = 1000 rather than
            // destroying it.
            OurPlayers[x].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.position = new Vector3(1000, 0, 0);
        }


        // DOTween moves the camera to (0, 16, 0) over 3 seconds, while Update lerps the
        // orthographic size at the same time.
        Camera.main.transform.DOMove(new Vector3(0, 16, 0), 3);
      

        if (SceneManager.GetActiveScene().name == "SampleScene") {
            GameObject.Find("Canvas").gameObject.GetComponent<Animation>().Play();

            // OurPlayers is sorted ascending, so index Length - i holds rank i. Example: with 10
            // players, i = 1 reads index 9, the top scorer. Only the entry tagged "Player" gets
            // its ranking row highlighted and its saved count added to coins.
            for (int i = 1; i <= OurPlayers.Length; i++)
            {
                if (OurPlayers[OurPlayers.Length - i].CompareTag("Player"))
                {
                    RankingText[i - 1].GetComponent<ButtonEffect>().enabled = true;

                    _Coin = PlayerPrefs.GetInt("Coin") + OurPlayers[OurPlayers.Length - i].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;
                    PlayerPrefs.SetInt("Coin", _Coin);

                    if (i == OurPlayers.Length)
                    {
                        // When the player is last (i == Length), the tenth row is rewritten from
                        // index Length - 10.
                        ten.transform.GetChild(0).GetComponent<Text>().text = "10: " + OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " ("+ OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";
                        ten.transform.GetChild(1).GetComponent<Text>().text ="X"+ OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
                    }
                }
            }
        }
        // Asks the Android activity for an interstitial ad before the menu is shown.
        CallShowAds();

        mainmenu.SetActive(true);
        if (GlobalValue.VideoAppear == 1)
        {
           
            EndWatch.SetActive(true);
        }
        else { EndWatch.SetActive(false); }
        return null;
    }

    public void CallShowAds()
    {
        // Reaches the running Android activity through Unity's JNI bridge and invokes its
        // show_Inter_Ad method by name.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");//显示

    }
    /// <summary>
    /// Spawns one child within radius 40 and waits 0.5 to 1 real seconds, unaffected by timeScale.
    /// It then re-starts itself by name, looping until gameend calls StopCoroutine with the same
    /// name.
    /// </summary>
    IEnumerator instantiateCHILD()
    {
        if (SceneManager.GetActiveScene().name == "SampleScene"){
            Instantiate(Childs, GetRandomPoint(40), Quaternion.Euler(0, 0, 0));
        }
        else if (SceneManager.GetActiveScene().name == "TEAM")
        {
            Instantiate(Childs, GetRandomPoint(40), Quaternion.Euler(0, 0, 0));
        }
        yield return new WaitForSecondsRealtime(UnityEngine.Random.Range(0.5f, 1));
        StartCoroutine("instantiateCHILD");
    }


    /// <summary>
    /// Takes a random point inside a sphere of radius rad around the world origin and snaps it to
    /// the nearest NavMesh point within rad, searching all areas. Only the hit position is
    /// returned.
    /// </summary>
    public Vector3 GetRandomPoint(float rad)
    {
        Vector3 randomDirection = UnityEngine.Random.insideUnitSphere * rad;
        NavMeshHit hit;
        NavMesh.SamplePosition(randomDirection, out hit, rad, NavMesh.AllAreas);
        return hit.position;
    }

    /// <summary>
    /// Loads the solo scene only when the selected character is unlocked (index 1 or stored flag
    /// 1). Otherwise it shows a toast through the Android activity and, when
    /// GlobalValue.VideoAppear is 1, requests video 7 from the Service component on this object.
    /// </summary>
    public void startgame() {
        if ((PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar", 1)) == 1) || (PlayerPrefs.GetInt("CurrentChar", 1) == 1))
        {
            SceneManager.LoadScene("SampleScene");
        }
        else {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("showToast", "该皮肤未解锁");
            if (GlobalValue.VideoAppear == 1)
            {
                GetComponent<Service>().CallVideo(7);
            }
        }
    }
    /// <summary>
    /// Same unlock gate and fallback as startgame, but it loads the "TEAM" scene.
    /// </summary>
    public void startgameTeam()
    {
        if ((PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar", 1)) == 1) || (PlayerPrefs.GetInt("CurrentChar", 1) == 1))
        {
            SceneManager.LoadScene("TEAM");
        }
        else
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("showToast", "该皮肤未解锁");
            if (GlobalValue.VideoAppear == 1)
            {
                GetComponent<Service>().CallVideo(7);
            }
        }

    }
    /// <summary>
    /// Buys the selected character for 100 coins. Example: character 2 with 150 coins leaves 50,
    /// sets "CurrentCharlock2" to 1 and hides the price. Unlocked characters and index 1 fall
    /// through with no effect, and below 100 coins a toast plus the optional video request follows.
    /// </summary>
    public void UnLockSkin(){

        if ((PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar",1)) == 0) && (PlayerPrefs.GetInt("CurrentChar", 1) != 1))
        {
            if (PlayerPrefs.GetInt("Coin") >= 100)
            {
                _Coin = PlayerPrefs.GetInt("Coin") - 100;
                PlayerPrefs.SetInt("Coin", _Coin);
                CoinShowText.text = _Coin.ToString();
                PlayerPrefs.SetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar", 1), 1);
                LockText.gameObject.SetActive(false);
            }
            else {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("showToast", "金币不足");
                if (GlobalValue.VideoAppear == 1)
                {
                    GetComponent<Service>().CallVideo(7);
                }
            }
        }
    }
    /// <summary>
    /// Steps to the next character with wrap-around. Example with OurCharacterNumber = 3: 3 becomes
    /// 1. SpriteChanger is notified before the price label is recomputed for the new index.
    /// </summary>
    public void RightButtonPlus(){
        if (PlayerPrefs.GetInt("CurrentChar", 1) < OurCharacterNumber)
        {
            PlayerPrefs.SetInt("CurrentChar", PlayerPrefs.GetInt("CurrentChar", 1) + 1);
            playermainmenu.GetComponent<SpriteChanger>().CharChanged();
        }
        else {
            PlayerPrefs.SetInt("CurrentChar",1);
            playermainmenu.GetComponent<SpriteChanger>().CharChanged();
        }
        if ((PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar", 1),0) == 0) && (PlayerPrefs.GetInt("CurrentChar", 1) != 1))
        {
            LockText.gameObject.SetActive(true);
            LockText.text = "100";
        }
        else
        {
            LockText.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Steps back with wrap-around, so 1 becomes OurCharacterNumber. The lock-label rule matches
    /// Start and RightButtonPlus.
    /// </summary>
    public void LeftButtonMinus(){
        if (PlayerPrefs.GetInt("CurrentChar",1) > 1)
        {
            PlayerPrefs.SetInt("CurrentChar", PlayerPrefs.GetInt("CurrentChar",1) - 1);
            playermainmenu.GetComponent<SpriteChanger>().CharChanged();
        }
        else {
            PlayerPrefs.SetInt("CurrentChar", OurCharacterNumber);
            playermainmenu.GetComponent<SpriteChanger>().CharChanged();
        }
        if ((PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar",1),0) == 0) && (PlayerPrefs.GetInt("CurrentChar", 1) != 1))
        {
            LockText.gameObject.SetActive(true);
            LockText.text = "100";
        }
        else
        {
            LockText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the entered name, falling back to the default when the input is empty.
    /// </summary>
    public void GetInput(string name)
    {
        if (name==string.Empty)
        {
            PlayerPrefs.SetString("IXMEDEXName", "小可爱");
        }
        else
        {
            PlayerPrefs.SetString("IXMEDEXName", name);
        }
    }

    /// <summary>
    /// Team tick. After a 1-second scaled wait it refreshes the team rows on even timer values and
    /// decrements while the value is above zero. At 0 it hides the time-left UI and starts gameend.
    /// </summary>
    IEnumerator StartTimerTeam()
    {
        yield return new WaitForSeconds(1);
        if (timer % 2 == 0)
        {
            RankRefreshT();
        }
        if (timer > 0)
        {
            // Checked before the decrement, so the time-left banner appears as the display turns
            // to 0:10.
            if(timer == 11)
            {
                timeLEFTIMAGE.SetActive(true);
                timeleftText.SetActive(true);
            }
            timer--;
            // timer / 60 is already integer division. Example: 74 gives "1:14", because the
            // seconds use the "00" format.
            timeleftText.GetComponent<Text>().text = Mathf.Floor(timer / 60).ToString("0") + ":" + (timer % 60).ToString("00");
            timerText.text = Mathf.Floor(timer / 60).ToString("0") + ":" + (timer % 60).ToString("00");
            // Chaining a fresh coroutine by name after the wait keeps exactly one tick pending per
            // second.
            StartCoroutine("StartTimerTeam");

        }
        else if (timer == 0)
        {
            timeLEFTIMAGE.SetActive(false);
            timeleftText.SetActive(false);
            StartCoroutine("gameend");
        }
    }

    /// <summary>
    /// Solo version of the tick. It uses RankRefresh instead, and because 0 is even, a final sort
    /// runs just before gameend starts.
    /// </summary>
    IEnumerator StartTimer()
    {
        yield return new WaitForSeconds(1);
        if (timer % 2 == 0)
        {
            RankRefresh();
        }
        if (timer > 0)
        {
            if (timer == 11)
            {
                timeLEFTIMAGE.SetActive(true);
                timeleftText.SetActive(true);
            }
            timer--;
            timeleftText.GetComponent<Text>().text = Mathf.Floor(timer / 60).ToString("0") + ":" + (timer % 60).ToString("00");

            timerText.text = Mathf.Floor(timer / 60).ToString("0") + ":" + (timer % 60).ToString("00");
            StartCoroutine("StartTimer");

        }
        else if (timer == 0)
        {
            timeLEFTIMAGE.SetActive(false);
            timeleftText.SetActive(false);
            StartCoroutine("gameend");
        }
    }

    /// <summary>
    /// Comparison with null entries ordered first and the rest ascending by MyTailSaved, so the
    /// highest count ends up last.
    /// </summary>
    int rankcomparison(GameObject a, GameObject b)
    {
        // If both are NULL, return 0
        if (a == null)
        {
            return (b == null) ? 0 : -1;
        }

        // If only the second is NULL, return 1
        if (b == null)
        {
            return 1;
        }

        // Compare by saved tail count
       
        int aSaved = a.transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;
        int bSaved = b.transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;

        return aSaved.CompareTo(bSaved);
    }

    /// <summary>
    /// Writes the two team rows: the enemy goes first only when strictly ahead. The local player's
    /// saved count (OurPlayers[0]) goes on whichever row shows the allied team.
    /// </summary>
    public void RankRefreshT()
    {
        


        if (Enemy > Alliance)
        {
            first.transform.GetChild(0).GetComponent<Text>().text = "1: 敌军联盟 (" + Enemy.ToString() + ")";
            second.transform.GetChild(0).GetComponent<Text>().text = "2: 友军联盟 (" + Alliance.ToString() + ")";

            second.transform.GetChild(1).GetComponent<Text>().text = "X"+ OurPlayers[0].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString(); 
        }
        else {
            first.transform.GetChild(0).GetComponent<Text>().text = "1: 友军联盟 (" + Alliance.ToString() + ")";
            second.transform.GetChild(0).GetComponent<Text>().text = "2: 敌军联盟 (" + Enemy.ToString() + ")";

            first.transform.GetChild(1).GetComponent<Text>().text = "X"+ OurPlayers[0].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
        }
    }

    /// <summary>
    /// Shows the current score and persists it under "MyLastScore" every call.
    /// </summary>
    public void ScoreUpdate(){
        Score.text = "当前分数 : " + CurrentScore;
        PlayerPrefs.SetInt("MyLastScore", CurrentScore);
    }
    /// <summary>
    /// Same ordering as rankcomparison; RankRefresh sorts with this one.
    /// </summary>
    int rankcomparisonT(GameObject a, GameObject b)
    {
        // If both are NULL, return 0
        if (a == null)
        {
            return (b == null) ? 0 : -1;
        }

        // If only the second is NULL, return 1
        if (b == null)
        {
            return 1;
        }

        // Compare by saved tail count
        int aSaved = a.transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;
        int bSaved = b.transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;
        return aSaved.CompareTo(bSaved);
    }

    public void RankRefresh()
    {
       


        // Array.Sort is not stable, so players with equal counts may swap rows between refreshes.
        // Sorting permutes OurPlayers itself, which moves the team-mode OurPlayers[0] in solo
        // scenes only.
        Array.Sort(OurPlayers,rankcomparisonT);

        



        // Rows are filled from the end of the sorted array downward. OurPlayers must hold at least
        // ten entries, or the Length - 10 index goes out of range.
        first.transform.GetChild(0).GetComponent<Text>().text = "1: " + OurPlayers[OurPlayers.Length-1].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " ("+ OurPlayers[OurPlayers.Length - 1].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";
        second.transform.GetChild(0).GetComponent<Text>().text = "2: " +OurPlayers[OurPlayers.Length-2].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 2].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";
        third.transform.GetChild(0).GetComponent<Text>().text = "3: " + OurPlayers[OurPlayers.Length-3].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 3].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";
        four.transform.GetChild(0).GetComponent<Text>().text = "4: " + OurPlayers[OurPlayers.Length-4].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 4].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";
        five.transform.GetChild(0).GetComponent<Text>().text = "5: " + OurPlayers[OurPlayers.Length-5].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 5].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";
        six.transform.GetChild(0).GetComponent<Text>().text = "6: " + OurPlayers[OurPlayers.Length-6].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 6].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";
        seven.transform.GetChild(0).GetComponent<Text>().text = "7: " + OurPlayers[OurPlayers.Length-7].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 7].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";
        eight.transform.GetChild(0).GetComponent<Text>().text = "8: " + OurPlayers[OurPlayers.Length-8].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 8].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";
        nine.transform.GetChild(0).GetComponent<Text>().text = "9: " + OurPlayers[OurPlayers.Length-9].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 9].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";
        ten.transform.GetChild(0).GetComponent<Text>().text = "10: " + OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<IXMEDEXNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

        // Child 1 of each row repeats the same count with an "X" prefix.
        first.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 1].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
        second.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 2].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
        third.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 3].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
        four.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 4].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
        five.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 5].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
        six.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 6].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
        seven.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 7].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
        eight.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 8].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
        nine.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 9].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();
        ten.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();


    }
    // Update is called once per frame
    void Update ()
    {
        if (!gameStart) {
            // After the match, eases the orthographic size toward 72 by a fraction of 3 ×
            // deltaTime per frame, about 5% of the remaining gap at 60 fps.
            Camera.main.GetComponent<Camera>().orthographicSize = Mathf.Lerp(Camera.main.GetComponent<Camera>().orthographicSize, 72, 3 * Time.deltaTime);
        }

	}
}
