/*
 * Fades the Image to half alpha over 0.6 s and grows its first child to scale 1 over 0.5 s.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MessageBehaviour : MonoBehaviour
{
    public void trig()
    {
        StartCoroutine("msg");
    }
    IEnumerator msg()
    {
        GetComponent<UnityEngine.UI.Image>().DOFade(0.5f, 0.6f);
        transform.GetChild(0).transform.DOScale(1f, 0.5f);
        return null;
    }
}
