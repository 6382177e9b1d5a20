/*
 * Flashes the attached Image to colour cb over half a second. It then fades back over two seconds
 * to the colour captured when CantBuy was called.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CantBuyBehaviour : MonoBehaviour
{
    public Color cb;
    private Color storedColor;
    public void CantBuy()
    {
        storedColor = GetComponent<Image>().color;
        StartCoroutine("cba");
    }

    IEnumerator cba()
    {
        // Any running tween is stopped first, so a repeated call restarts the flash.
        GetComponent<Image>().DOKill();
        GetComponent<Image>().DOColor(cb, 0.5f);
        yield return new WaitForSecondsRealtime(0.5f);
        GetComponent<Image>().DOColor(storedColor, 2f);
    }
}
