/*
 * Starts a round from the title screen: StartGame runs once, hides the title UI, saves the entered
 * name in PlayerPrefs and wakes the AI manager, and a coroutine then shows the match HUD and
 * slides the logo away.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TapToStart : MonoBehaviour {

    public GameObject mjoystick,logo,timer,elimination,first,second,third;
    private bool done;
    public GameObject videoreward,back;
    public InputField inputname;
    private string playername;
    public AiManager aimanager;
    void Start()
    {
        inputname.text = PlayerPrefs.GetString("FSName", "小天才");
    }
    public void StartGame()
    {
        if (!done)
        {
            done = true;
            Winner.isgameover = false;
            // TimeBehaviour.Update starts its countdown when it sees this flag.
            TimeBehaviour.isTime = true;
            mjoystick.SetActive(true);
            back.SetActive(false);
            playername = inputname.text;
            aimanager.enabled = true;
            // The coroutine runs on the AI manager because this object is deactivated next, which
            // would stop a coroutine that it owned.
            aimanager.StartCoroutine(taptostarrt());
            this.gameObject.SetActive(false);
            videoreward.SetActive(false);
            inputname.gameObject.SetActive(false);
            PlayerPrefs.SetString("FSName",playername);
            PlayerPrefs.SetInt("WeHaveTheName",1);
        }
    }
    IEnumerator taptostarrt()
    {
        FSGlobal.gamestart = true;
        timer.SetActive(true);
        elimination.SetActive(true);
        first.SetActive(true);
        second.SetActive(true);
        third.SetActive(true);
        this.gameObject.GetComponent<SpriteRenderer>().DOFade(0, 1f);
        logo.transform.DOLocalMoveX(10, 1);
        // The wait uses real time, so the logo is removed after one second even if timeScale is 0.
        yield return new WaitForSecondsRealtime(1);
        Destroy(logo.gameObject);
    }
}
