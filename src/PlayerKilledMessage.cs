/*
 * Shows a kill notice: writes namekilled into the grandchild Text and fades and grows the panel
 * in. It holds for two seconds of real time, then fades and shrinks the panel out.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PlayerKilledMessage : MonoBehaviour
{

    public string namekilled;
    public void trig()
    {
        StopCoroutine("msg");
        StartCoroutine("msg");
    }
    IEnumerator msg()
    {
        transform.GetChild(0).transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = namekilled;
        // Killing running tweens first stops an older fade-out from acting against the new
        // fade-in.
        GetComponent<UnityEngine.UI.Image>().DOKill(false);
        GetComponent<UnityEngine.UI.Image>().DOFade(0.5f, 0.5f);
        transform.GetChild(0).transform.DOKill(false);
        transform.GetChild(0).transform.DOScale(1f, 0.5f);
        yield return new WaitForSecondsRealtime(2f);
        GetComponent<UnityEngine.UI.Image>().DOFade(0f, 0.5f);
        transform.GetChild(0).transform.DOScale(0f, 0.5f);

    }
}
