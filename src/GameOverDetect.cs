/*
 * Ends a round when this object, two levels below a player, hits a ground-tagged collider while
 * Global.GameStart is set. It clears that flag, spawns Ps at the first contact point and awards
 * the round to the opposing player. It then puts the main camera's SlowTimeHandler into slow
 * motion.
 */
using UnityEngine;

public class GameOverDetect : MonoBehaviour
{
    public GameObject Ps;
    /// <summary>
    /// Done is latched at the first detection, so each instance can end a round only once.
    /// </summary>
    private bool Done;

    private void OnCollisionEnter2D(Collision2D Col)
    {
        if (Global.GameStart && Col.gameObject.tag == "ForeGround")
        {
            // The grandparent's name identifies who touched the ground, and that player loses the
            // round, so "One" credits player two.
            if (transform.parent.transform.parent.gameObject.name.Contains("One")&&!Done){
                Done = true;
                Global.GameStart = false;
                Instantiate(Ps, Col.contacts[0].point, transform.rotation);
                Camera.main.GetComponent<ScoringSystem>().PlayerTwoWinRound();
                // Clearing done before setting SlowMotion re-arms the handler for a new
                // slow-motion run.
                Camera.main.GetComponent<SlowTimeHandler>().done = false;
                Camera.main.GetComponent<SlowTimeHandler>().SlowMotion = true;
            }
            else if (transform.parent.transform.parent.gameObject.name.Contains("Two")&&!Done){
                Done = true;
                Global.GameStart = false;
                Instantiate(Ps, Col.contacts[0].point, transform.rotation);
                Camera.main.GetComponent<ScoringSystem>().PlayerOneWinRound();
                Camera.main.GetComponent<SlowTimeHandler>().done = false;
                Camera.main.GetComponent<SlowTimeHandler>().SlowMotion = true;
            }
                
        }
    }
}
