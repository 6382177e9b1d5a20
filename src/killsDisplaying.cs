/*
 * Shows the level number once at start, then rewrites total eliminations, player kills and
 * remaining revives every frame from KGlobal's static counters, so the labels follow any change
 * without events.
 */
using UnityEngine;
using UnityEngine.UI;

public class killsDisplaying : MonoBehaviour
{
    public Text txt1;
    public Text txt2;
    public Text txt3;
    public Text leveltxt;
    // Use this for initialization
    void Start()
    {
        leveltxt.text = "第 " + KGlobal.levelnum.ToString() + " 关";
    }

    // Update is called once per frame
    void Update()
    {
        txt1.text = "           总淘汰 : " + KGlobal.KillsNumber.ToString();
        txt2.text = "           已击败 : " + KGlobal.PlayerKillsNumber.ToString();
        txt3.text = "             复活机会 : " + KGlobal.revivenum.ToString();
    }
}
