/*
 * Plays the second player automatically. Whenever this object touches a ground-tagged collider, it
 * marks the parent's PlayerTwoController as in contact and clears the mark when the touch ends.
 * Each new touch also schedules one push after a random delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AiController : MonoBehaviour
{

    IEnumerator JumpRandomly()
    {
        // The delay is uniform between 0 and 1.2 seconds, measured in real time, so a slowed or
        // paused Time.timeScale does not stretch it.
        yield return new WaitForSecondsRealtime(Random.Range(0.0f, 1.2f));
        transform.parent.gameObject.GetComponent<PlayerTwoController>().Push();
    }


    private void OnCollisionStay2D(Collision2D Col)
    {
        // Every handler acts only when the parent's name contains "Two", because only that parent
        // is expected to carry a PlayerTwoController.
        if (Col.gameObject.tag == "ForeGround" && transform.parent.name.Contains("Two"))
             transform.parent.gameObject.GetComponent<PlayerTwoController>().InContact = true;
    }



    private void OnCollisionEnter2D(Collision2D Coll)
    {
        if (Coll.gameObject.tag == "ForeGround" && transform.parent.name.Contains("Two"))
            StartCoroutine("JumpRandomly");
    }
    private void OnCollisionExit2D(Collision2D Col)
    {
        if (Col.gameObject.tag == "ForeGround" && transform.parent.name.Contains("Two"))
            transform.parent.gameObject.GetComponent<PlayerTwoController>().InContact = false;
    }
}
