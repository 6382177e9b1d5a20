/*
 * Works like the rank-two label but for the third-last OurPlayers entry, written as "3 - name
 * (count)" each frame while gamestart is set; a null entry keeps the old text.
 */
using UnityEngine;
using UnityEngine.UI;

public class thirdtext : MonoBehaviour {
    private Text txt;

    void Start () {
        txt = GetComponent<Text>();
    }

    void Update () {
        if (FSGlobal.gamestart&& Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length-3] != null)
            txt.text = "3 - " + Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - 3].transform.Find("NameHolder").GetComponent<FSNamePostion>().name + " (" +
        Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - 3].GetComponent<ControlScript>().NextSlot + ")";
    }
}
