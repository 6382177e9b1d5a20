/*
 * While a round runs, shows the second-last FSGlobal.OurPlayers entry as "2 - name (count)", using
 * its NameHolder name and ControlScript.NextSlot; a null entry leaves the previous text in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class secondText : MonoBehaviour {
    private Text txt;
    void Start()
    {
        txt = GetComponent<Text>();
    }
    void Update () {
        if (FSGlobal.gamestart&&Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length-2] != null)
        {
            txt.text = "2 - " + Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length - 2].transform.Find("NameHolder").GetComponent<FSNamePostion>().name 
                + " (" +Camera.main.GetComponent<FSGlobal>().OurPlayers[Camera.main.GetComponent<FSGlobal>().OurPlayers.Length-2].GetComponent<ControlScript>().NextSlot + ")";
        }
    }
}
