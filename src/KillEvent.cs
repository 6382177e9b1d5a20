/*
 * Resolves contact between two characters: when this trigger's parent has a higher
 * ControlScript.NextSlot than the parent of the collider it touches, the other one loses. An AI
 * loser's MiniBots, matched by material texture, are recolored and handed to the winner, whose
 * NextSlot counts each one, and the AI is destroyed. A player loser ends the round instead. The
 * static isend and Winner.isgameover flags pass the end of the round to Winner, and growth reaches
 * the camera through LCameraFollow's static offsets and DoSize.
 */
using UnityEngine;
using DG.Tweening;

public class KillEvent : MonoBehaviour
{ 
    public GameObject particleExplosion;
    public GameObject text, button;
    /// <summary>
    /// Set when the player is eliminated; Winner.Update reads it to run the game-over steps and
    /// then clears it.
    /// </summary>
    public static bool isend = false;
    void OnTriggerEnter(Collider Col)
    {
        // timer is set to 120 in TimeBehaviour.Start and only drops once the countdown ticks, so
        // no contact counts before the first second of play.
        if (TimeBehaviour.timer < 120) 
        {
            // The collider is a child; its parent holds the ControlScript, tag and material that
            // identify the character.
            if (Col.gameObject.transform.parent != null)
            {
                if(Col.gameObject.transform.parent.gameObject.tag == "AI")
                {
                    // Only a strictly larger NextSlot wins; with equal counts neither side is
                    // affected.
                    if (gameObject.transform.parent.gameObject.GetComponent<ControlScript>().NextSlot > Col.gameObject.transform.parent.gameObject.GetComponent<ControlScript>().NextSlot)
                    {
                        foreach (GameObject Bot in GameObject.FindGameObjectsWithTag("MiniBot"))
                        {
                            // A MiniBot belongs to a character when they share a material texture,
                            // so a victim with 12 such bots hands all 12 over.
                            if (Bot.gameObject.GetComponent<Renderer>().material.mainTexture == Col.gameObject.transform.parent.gameObject.GetComponent<Renderer>().material.mainTexture)
                            {
                                Bot.gameObject.GetComponent<Renderer>().material.mainTexture = gameObject.transform.parent.gameObject.GetComponent<Renderer>().material.mainTexture;
                                Bot.gameObject.GetComponent<FollowTheCollidedPlayer>().target = gameObject.transform.parent.gameObject;
                                // Each new follower takes the offset at the current NextSlot
                                // before the count advances, so PlayerOffsetList needs an entry
                                // for every slot the count can reach.
                                Bot.gameObject.GetComponent<FollowTheCollidedPlayer>().CurrentOffset = gameObject.transform.parent.GetComponent<ControlScript>().PlayerOffsetList[gameObject.transform.parent.GetComponent<ControlScript>().NextSlot];
                                gameObject.transform.parent.GetComponent<ControlScript>().NextSlot++;
                                //自己是玩家
                                if (gameObject.transform.parent.tag == "Player")
                                {
                                    // The threshold checks run inside the loop after each
                                    // increment, so a transfer that crosses a threshold still
                                    // triggers it: 38 plus 5 taken bots passes through 40 exactly
                                    // once.
                                    if (gameObject.transform.parent.GetComponent<ControlScript>().NextSlot == 40)
                                    {
                                        // At each threshold the trigger object grows by 20 % over
                                        // 0.6 s and the camera's target height and distance rise
                                        // by 15 % (18 becomes 20.7), then the size-up badge is
                                        // shown.
                                        gameObject.transform.DOScale(gameObject.transform.localScale * 1.2f,0.6f);
                                        LCameraFollow.newyoffset *= 1.15f;
                                        LCameraFollow.newzoffset *= 1.15f;
                                        Camera.main.gameObject.GetComponent<LCameraFollow>().DoSize();
                                    }
                                    else if (gameObject.transform.parent.GetComponent<ControlScript>().NextSlot == 80)
                                    {
                                        gameObject.transform.DOScale(gameObject.transform.localScale * 1.2f, 0.6f);
                                        LCameraFollow.newyoffset *= 1.15f;
                                        LCameraFollow.newzoffset *= 1.15f;
                                        Camera.main.gameObject.GetComponent<LCameraFollow>().DoSize();
                                    }
                                    else if (gameObject.transform.parent.GetComponent<ControlScript>().NextSlot == 120)
                                    {
                                        gameObject.transform.DOScale(gameObject.transform.localScale * 1.2f, 0.6f);
                                        LCameraFollow.newyoffset *= 1.15f;
                                        LCameraFollow.newzoffset *= 1.15f;
                                        Camera.main.gameObject.GetComponent<LCameraFollow>().DoSize();
                       					}

                                    // 40, 80, 120, 160 and 200 all run the same steps, and a
                                    // single increment can equal only one of them.
                                    if (gameObject.transform.parent.GetComponent<ControlScript>().NextSlot == 160)
                                    {
                                        gameObject.transform.DOScale(gameObject.transform.localScale * 1.2f, 0.6f);
                                        LCameraFollow.newyoffset *= 1.15f;
                                        LCameraFollow.newzoffset *= 1.15f;
                                        Camera.main.gameObject.GetComponent<LCameraFollow>().DoSize();
                                    }

                                    if (gameObject.transform.parent.GetComponent<ControlScript>().NextSlot == 200)
                                    {
                                        gameObject.transform.DOScale(gameObject.transform.localScale * 1.2f, 0.6f);
                                        LCameraFollow.newyoffset *= 1.15f;
                                        LCameraFollow.newzoffset *= 1.15f;
                                        Camera.main.gameObject.GetComponent<LCameraFollow>().DoSize();
                                    }





                                }
                            }
                        }
                        EliminationTextBehaviour.elimination++;
                        Instantiate(particleExplosion, Col.gameObject.transform.position, transform.rotation);
                        // Destroy takes effect at the end of the frame, so any other comparison
                        // against this victim in the same frame sees a count of 0.
                        Col.gameObject.transform.parent.gameObject.GetComponent<ControlScript>().NextSlot = 0;
                        Destroy(Col.gameObject.transform.parent.gameObject);
                    }
                }
                else if (Col.gameObject.transform.parent.gameObject.tag == "Player")
                {
                     //You killed the player
                    if (gameObject.transform.parent.gameObject.GetComponent<ControlScript>().NextSlot > Col.gameObject.transform.parent.gameObject.GetComponent<ControlScript>().NextSlot)
                    {
                        foreach (GameObject Bot in GameObject.FindGameObjectsWithTag("MiniBot"))
                        {

                            if (Bot.gameObject.GetComponent<Renderer>().material.mainTexture == Col.gameObject.transform.parent.gameObject.GetComponent<Renderer>().material.mainTexture)
                            {
                                // The player's own bots stop following.
                                Bot.gameObject.GetComponent<FollowTheCollidedPlayer>().follow = false;
								}
                            // This line sits outside the texture check, so the BoxCollider is
                            // enabled on every MiniBot.
                            Bot.gameObject.GetComponent<BoxCollider>().enabled = true;
                        }

                        // Clearing gamestart and setting isend and Winner.isgameover lets
                        // Winner.Update run its end-of-round steps and stops TimeBehaviour's
                        // display.
                        FSGlobal.gamestart = false;

                        // The player is deactivated, not destroyed.
                        Col.gameObject.transform.parent.gameObject.SetActive(false);
                        Instantiate(particleExplosion, Col.gameObject.transform.position, transform.rotation);

                        text.SetActive(true);
                        button.SetActive(true);
                        isend = true;
                        Winner.isgameover = true;

                    }
                }
            }
        }
    }
}
