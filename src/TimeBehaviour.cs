/*
 * Counts a 120-second round down once isTime is set and shows it as minutes and seconds; at zero
 * it shows the win screen and freezes the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeBehaviour : MonoBehaviour {

    public GameObject WinImage,TheWinner;
    private Text TimeText;
 
    public static int timer = 0;
    public static bool isTime;

    // Use this for initialization
    void Start () {
        TimeText = GetComponent<Text>();
        timer = 120;
    }

    IEnumerator time()
    {
        // This is a scaled wait, so the count pauses while timeScale is 0; each tick restarts the
        // coroutine.
        yield return new WaitForSeconds(1);
        if (timer > 0)
        {
            timer--;
            StartCoroutine("time");
        }
        else if (timer == 0)
        {
            WinImage.SetActive(true);
            TheWinner.SetActive(true);
            Time.timeScale = 0;
            FSGlobal.gamestart = false;
        }
    }

    void Update () {
        if (Winner.isgameover)
        {
            return;
        }
        if (isTime)
        {
            StartCoroutine("time");
            isTime = false;
        }
        // Uses integer division, so 75 is shown as 01 : 15.
        TimeText.text = Mathf.Floor(timer / 60).ToString("00") + " : " + (timer % 60).ToString("00");
    }
}
