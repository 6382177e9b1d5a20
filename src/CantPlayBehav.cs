/*
 * Pulses the attached Image's alpha to 0.4 over half a second, then fades it to fully transparent
 * over one second.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CantPlayBehav : MonoBehaviour
{
    public void cantplay()
    {
        StartCoroutine("cp");
    }

    IEnumerator cp()
    {
        // Earlier tweens are killed so that a repeated call restarts from the current alpha.
        GetComponent<Image>().DOKill();
        GetComponent<Image>().DOFade(0.4f,0.5f);
        yield return new WaitForSecondsRealtime(0.5f);
        GetComponent<Image>().DOFade(0f, 1f);
    }
}
