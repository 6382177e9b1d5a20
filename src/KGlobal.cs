/*
 * Holds round state in statics shared with the player, snowball and UI scripts, and ends a round
 * in victory. Start resets the counters, then waitfo counts objects tagged Target after half a
 * real second. Done stays true until that count is taken, so Update cannot fire while both counts
 * are still zero. Once KillsNumber reaches that count, Update ranks AI, requests an interstitial
 * ad from the Android activity and shows WinGameUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class KGlobal : MonoBehaviour
{
    //游戏胜利时的UI
    public GameObject WinGameUI;
    //几个AI
    public GameObject[] AI;
    public static bool GameStart = false;
    public static string ByKillName;
    public static int KillsNumber;
    public static int PlayerKillsNumber;
    public static GameObject[] AIKillsNumber;
    //玩家数量
    public static int NumberOfPlayer;
    public static int addnum = 0, addnum1 = 0;
    public static int revivenum = 0;
    public static int levelnum;
    bool Done = true;

    private void Start()
    {
        // Statics survive scene reloads, so every round clears these here; revivenum and levelnum
        // are not reset.
        addnum = 0;
        addnum1 = 0;
        ByKillName = "自己";
        KillsNumber = 0;
        PlayerKillsNumber = 0;
        NumberOfPlayer = 0;
        StartCoroutine("waitfo");

    }
    IEnumerator waitfo()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        foreach(var target in GameObject.FindGameObjectsWithTag("Target"))
        {
            NumberOfPlayer++;
        }
        Done = false;
    }
    void CallshowAd()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");
    }
    void Update()
    {
        if (NumberOfPlayer == KillsNumber && Done == false)
        {
            Done = true;
            int n = AI.Length;
            // Bubble sort, ascending by killnumber: kills 3, 1, 2 become 1, 2, 3, so the last
            // entry has the most.
            for (int i = 0; i < n - 1; i++)
            {
                for (int j = 0; j < (n - 1) - i; j++)
                {
                    if (AI[j].GetComponent<AIBehaviour>().killnumber > AI[j + 1].GetComponent<AIBehaviour>().killnumber)
                    {
                        GameObject temp = AI[j + 1];
                        AI[j + 1] = AI[j];
                        AI[j] = temp;
                    }
                }
            }
            CallshowAd();
            WinGameUI.SetActive(true);

        }
    }
}
