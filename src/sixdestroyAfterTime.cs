/*
 * On the first left mouse press, fades the SpriteRenderer out over one second, then destroys the
 * parent, or this object when it has none; Done stops later presses from starting the coroutine
 * again.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sixdestroyAfterTime : MonoBehaviour
{
    bool Done;

    IEnumerator DE()
    {
        GetComponent<SpriteRenderer>().DOFade(0, 1f);
        // Realtime waiting ignores Time.timeScale, so the delay holds even while the game is
        // paused.
        yield return new WaitForSecondsRealtime(1);
        if (transform.parent == null)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(transform.parent.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && !Done)
        {
            Done = true;
            StartCoroutine("DE");
        }
    }
}
