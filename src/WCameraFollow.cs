/*
 * The camera script spawns the chosen player character, follows it with eased offsets, shows a
 * size-up badge, and loads the podium scene once PDGlobal.KillsNumber matches the number of rivals
 * counted shortly after start. The static new offsets are the targets that PDPlayerMovement.Scale
 * enlarges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class WCameraFollow : MonoBehaviour
{
    public Transform FollowedObject;
    public float Yoffset;
    public float Zoffset;
    public float Xoffset;
    /// <summary>
    /// Start resets these statics from the inspector values each time the scene loads.
    /// </summary>
    public static float newxoffset;
    public static float newyoffset;
    public static float newzoffset;
    public GameObject SizeUp;
    public GameObject char1;
    public GameObject char2;
    public GameObject char3;
    public GameObject char4;
    public GameObject char5;
    public GameObject char6;
    public int PlayersAmount;
    bool StartLookingForGameEnd;
    public GameObject Continuebutton;
    void Awake()
    {
        PlayersAmount = 0;
        StartCoroutine("after");
        // CurrentChar defaults to 1, and values outside 1..6 spawn no character.
        if (PlayerPrefs.GetInt("CurrentChar", 1) == 1)
        {
            Instantiate(char1);
        }
        else if (PlayerPrefs.GetInt("CurrentChar", 1) == 2)
        {
            Instantiate(char2);
        }
        else if (PlayerPrefs.GetInt("CurrentChar", 1) == 3)
        {
            Instantiate(char3);
        }
        else if (PlayerPrefs.GetInt("CurrentChar", 1) == 4)
        {
            Instantiate(char4);
        }
        else if (PlayerPrefs.GetInt("CurrentChar", 1) == 5)
        {
            Instantiate(char5);
        }
        else if (PlayerPrefs.GetInt("CurrentChar", 1) == 6)
        {
            Instantiate(char6);
        }
    }
    IEnumerator after()
    {
        // Counting waits 0.8s so spawned rivals exist. The game-end check stays off until then.
        yield return new WaitForSecondsRealtime(0.8f);
        GameObject[] Players = GameObject.FindGameObjectsWithTag("Target");
        foreach (GameObject P in Players)
        {
            PlayersAmount += 1;
        }
        StartLookingForGameEnd = true;
    }

    public void DoSize()
    {
        StartCoroutine("DoSizeUp");
    }

    IEnumerator DoSizeUp()
    {
        SizeUp.transform.DOKill();
        SizeUp.GetComponent<Image>().DOKill();
        // Each step scales from the current scale, so starting at 1 the badge goes to 1.2, then back
        // to 1.
        SizeUp.transform.DOScale(SizeUp.transform.localScale * 1.2f, 0.2f);
        SizeUp.GetComponent<Image>().DOFade(1, 0.2f);
        yield return new WaitForSecondsRealtime(2f);
        SizeUp.transform.DOScale(SizeUp.transform.localScale / 1.2f, 0.2f);
        SizeUp.GetComponent<Image>().DOFade(0, 0.5f);
    }

    void Start()
    {
        Application.targetFrameRate = 60;
        newxoffset = Xoffset;
        newyoffset = Yoffset;
        newzoffset = Zoffset;
    }

    void FixedUpdate()
    {
        // Y is the absolute Yoffset, not relative to the followed object. Each fixed step closes
        // 5% of the gap.
        Vector3 ExpectedPosition = new Vector3(FollowedObject.position.x + Xoffset, Yoffset, FollowedObject.position.z + Zoffset);
        transform.position = Vector3.Lerp(this.gameObject.transform.position, ExpectedPosition, 0.05f);
        if (Yoffset != newyoffset)
        {
            // With a 0.02s fixed step, each step closes 20% of the gap. Z only eases while Y still
            // differs from its target.
            Yoffset = Mathf.Lerp(Yoffset, newyoffset, Time.fixedDeltaTime * 10);
            Zoffset = Mathf.Lerp(Zoffset, newzoffset, Time.fixedDeltaTime * 10);
        }
        if (PDGlobal.KillsNumber == PlayersAmount && StartLookingForGameEnd)
        {
            SceneManager.LoadScene("Paudium");
        }
    }
}
