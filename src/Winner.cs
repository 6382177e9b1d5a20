/*
 * Ends the round once and fills in the result board: Update waits for the timer to run out or for
 * KillEvent.isend, then GameOver writes names and counts, ads are shown and time is frozen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Winner : MonoBehaviour {
    private Text thewinner;
    private bool done;

    public Service service;
    public bool isW;
    public GameObject rank,outtext;
    public Text[] paiming;
    public Text[] taotai;
    public InputField input;
    public static bool isgameover = false;
    private bool isupdatetext;

    private void Start()
    {
        // isW decides whether the ranking panel or the elimination text is shown.
        if (isW)
        {
            rank.SetActive(true);
            outtext.SetActive(false);
        }
        else
        {
            rank.SetActive(false);
            outtext.SetActive(true);
        }
    }
    void Update () {
        // && binds tighter than ||, so this reads as (round stopped, timer 0 and not done) or
        // isend; done blocks a repeated timeout, and isend is cleared below.
        if (!FSGlobal.gamestart && (TimeBehaviour.timer == 0&&!done)|| KillEvent.isend)
        {
            done = true;

            if (!isupdatetext)
            {
                GameOver();
            }
            KillEvent.isend = false;

            service.CallShowAds();
            PlayerPrefs.SetInt("NumberTime", 0);


            isgameover = true;
            Time.timeScale = 0;
        }
    }
    public void GameOver()
    {
        
        if (isW)
        {
            // Rows read OurPlayers from the end: row 0 takes the last entry, row 1 the one before
            // it, and taotai needs at least as many rows as paiming.
            for (int i=0; i < paiming.Length; i++)
            {
                if (Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - (i + 1)] != null)
                {
                    paiming[i].text = Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - (i+1)].transform.Find("NameHolder").GetComponent<FSNamePostion>().name;
                    taotai[i].text = Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - (i + 1)].GetComponent<ControlScript>().NextSlot.ToString();
                }
                else
                {
                    paiming[i].text = "已 淘 汰";
                    taotai[i].text = string.Empty;
                }
            }
        }
        isupdatetext = true;
    }
    
}
