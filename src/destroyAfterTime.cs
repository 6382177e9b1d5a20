/*
 * On the first click, fades the SpriteRenderer out over one second, then destroys the parent if
 * there is one, otherwise this object. Done ensures this happens only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class destroyAfterTime : MonoBehaviour
{
    bool Done;
    IEnumerator DE()
    {
        this.GetComponent<SpriteRenderer>().DOFade(0, 1);
        yield return new WaitForSecondsRealtime(1);
        if(this.transform.parent == null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Destroy(this.transform.parent.gameObject);
        }
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0) && !Done)
        {
            Done = true;
            StartCoroutine("DE");
        }
    }
}
