/*
 * Pops a score star: it scales up to 2.8 while fading to full opacity and white, waits 0.3
 * real-time seconds, then scales back to 1 over 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class StarsBehaviour : MonoBehaviour
{
    public void GrowTrig()
    {
        StartCoroutine("G");
    }
    IEnumerator G()
    {
        transform.DOScale(2.8f, 0.3f);
        GetComponent<Image>().DOFade(1f, 0.2f);
        GetComponent<Image>().DOColor(Color.white, 0.2f);
        yield return new WaitForSecondsRealtime(0.3f);
        transform.DOScale(1f, 0.3f);
    }
}
