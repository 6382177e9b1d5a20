/*
 * Drives one collector in a tail-collecting game. It gives the collector a random eye and tail
 * sprite set, blinks its head and flips its facing as it moves sideways. On trigger contacts it
 * takes loose or rival tail pieces into its parent's body and deposits them at its base. In
 * SampleScene the base is a space spawned under the collector's parent. In the TEAM scene a
 * collector whose parent's name contains Boss spawns a shared base and pushes its sprites and base
 * onto each Enemy-named Ai. While a deposit coroutine tweens, destroys and counts the tails and
 * grows the base, preventadding makes OnTriggerEnter ignore contacts.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TailCollectingAi : MonoBehaviour
{
    /// <summary>
    /// Sprite set for this collector. In SampleScene, and for a Boss-parented collector in TEAM,
    /// Start overwrites all four from one random index, and the Boss copies its set onto its
    /// teammates. Otherwise the inspector values stay.
    /// </summary>
    public Sprite MyEyeOpened;
    public Sprite MyEyeClosed;
    public Sprite MyEyeHappy;
    public Sprite MyTail;

    /// <summary>
    /// Horizontal displacement since the previous frame, in world units per frame rather than per
    /// second; only its sign is used, to pick the facing.
    /// </summary>
    float velocityx;
    /// <summary>
    /// World x at the previous Update, seeded in Awake so the first Update measures motion from the
    /// spawn position.
    /// </summary>
    float lastPos;
    /// <summary>
    /// Starts false, so the sprite is treated as facing right until the first leftward move flips
    /// it.
    /// </summary>
    bool facingLeft;

    /// <summary>
    /// Head renderer whose sprite the blink and happy coroutines swap; Start sets it to this
    /// object's first child, and a Boss in TEAM sets it on each teammate.
    /// </summary>
    public SpriteRenderer MyHeadSpriteRendreer;

    /// <summary>
    /// True while a deposit coroutine runs; OnTriggerEnter ignores every contact meanwhile, so no
    /// tail is added to the parent while its children are being tweened and destroyed by index.
    /// </summary>
    bool preventadding;
    /// <summary>
    /// Effect prefab spawned at a tail's position on every pickup or steal, rotated -90 degrees on
    /// x.
    /// </summary>
    public GameObject psCollecting;

    /// <summary>
    /// Compared with other collectors' values and with SpaceType.type in TEAM; a Boss sets its
    /// Enemy-named teammates to 0 and gives its spawned base type 0, so they deposit there.
    /// </summary>
    public int enemy;//1 is player team 0 is ai team


    /// <summary>
    /// Only the two scene names below do anything; in any other scene the collector keeps its
    /// inspector sprites and starts no blink.
    /// </summary>
    private void Start()
    {
        if(SceneManager.GetActiveScene().name == "SampleScene")
        {
            // Int Random.Range excludes the max, so the index is 0 to 14; the same index picks
            // matching entries from all five arrays on the camera's IXMEDEXGlobal, which therefore
            // need at least 15 entries each.
            int random = Random.Range(0, 15);

            MyEyeOpened = Camera.main.GetComponent<IXMEDEXGlobal>().EyeOpened[random];
            MyEyeClosed = Camera.main.GetComponent<IXMEDEXGlobal>().EyeClosed[random];
            MyEyeHappy = Camera.main.GetComponent<IXMEDEXGlobal>().EyeHappy[random];
            MyTail = Camera.main.GetComponent<IXMEDEXGlobal>().Tail[random];

            // The head sprite is expected on this object's first child; HeadBehaviour is read from
            // the same child during deposits.
            MyHeadSpriteRendreer = transform.GetChild(0).GetComponent<SpriteRenderer>();
            MyHeadSpriteRendreer.sprite = MyEyeOpened;
            // Starts the blink loop, which reschedules itself and runs for the collector's
            // lifetime.
            StartCoroutine("CloseAndOpen");

            // The base is placed at the collector's start and parented beside it; with only this
            // object already under the parent it becomes child 1, which the deposit coroutine
            // reads as the base, so tails start at index 2.
            GameObject go=Instantiate(Camera.main.GetComponent<IXMEDEXGlobal>().Space[random],transform.position,Quaternion.Euler(90, 0, 0));
            go.transform.parent = transform.parent;
        }
        else if(SceneManager.GetActiveScene().name=="TEAM")
        {
            // Only a collector whose parent's name contains Boss sets up in TEAM; the others skip
            // Start entirely, so the values pushed onto them below are not overwritten by their
            // own Start.
            if (gameObject.transform.parent.name.Contains("Boss"))
            {
                int random = Random.Range(0, 15);

                MyEyeOpened = Camera.main.GetComponent<IXMEDEXGlobal>().EyeOpened[random];
                MyEyeClosed = Camera.main.GetComponent<IXMEDEXGlobal>().EyeClosed[random];
                MyEyeHappy = Camera.main.GetComponent<IXMEDEXGlobal>().EyeHappy[random];
                MyTail = Camera.main.GetComponent<IXMEDEXGlobal>().Tail[random];

                MyHeadSpriteRendreer = transform.GetChild(0).GetComponent<SpriteRenderer>();
                MyHeadSpriteRendreer.sprite = MyEyeOpened;
                StartCoroutine("CloseAndOpen");

                // The shared base stays at the scene root rather than under any collector, so team
                // deposits reach it through AiControl.TeamBase and tails start at child index 1.
                GameObject go = Instantiate(Camera.main.GetComponent<IXMEDEXGlobal>().Space[random], transform.position, Quaternion.Euler(90, 0, 0));
                // Every Ai-tagged object whose name contains Enemy gets the Boss's sprite set,
                // team 0 and this base; each such object needs a TailCollectingAi on its first
                // child and an AiControl on itself, or these lines throw.
                foreach(GameObject teamPart in GameObject.FindGameObjectsWithTag("Ai"))
                {
                    if (teamPart.gameObject.name.Contains("Enemy"))
                    {
                        teamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().enemy = 0;
                        teamPart.gameObject.GetComponent<AiControl>().TeamBase = go;
                        teamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyEyeOpened = MyEyeOpened;
                        teamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyEyeHappy = MyEyeHappy;
                        teamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyEyeClosed = MyEyeClosed;
                        teamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyTail = MyTail;
                        teamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyHeadSpriteRendreer = teamPart.gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>();
                        teamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyHeadSpriteRendreer.sprite = MyEyeOpened;
                        // Started through the teammate's own method so the blink coroutine belongs
                        // to that teammate's component and stops with it.
                        teamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().triggercloseandopen();
                    }
                }
                // Type 0 matches the enemy value given to the teammates, so OnTriggerEnter lets
                // them deposit here.
                go.GetComponent<SpaceType>().type = 0;
            }
        }
    }

    public void triggercloseandopen()
    {
        StartCoroutine("CloseAndOpen");
    }

    /// <summary>
    /// Shows closed eyes for 0.2 s, then open eyes, waits 2 to 3 s and starts itself again, so it
    /// blinks indefinitely; realtime waits keep it running when Time.timeScale is 0.
    /// </summary>
    IEnumerator CloseAndOpen()
    {
        MyHeadSpriteRendreer.sprite = MyEyeClosed;

        yield return new WaitForSecondsRealtime(0.2f);

        MyHeadSpriteRendreer.sprite = MyEyeOpened;


        yield return new WaitForSecondsRealtime(Random.Range(2f, 3f));
        StartCoroutine("CloseAndOpen");
    }
    /// <summary>
    /// The blink loop writes the same renderer, so a blink during these 1.5 s can cut the happy
    /// face short; this coroutine still sets the open sprite when it ends.
    /// </summary>
    IEnumerator HappyForAmoment()
    {
        MyHeadSpriteRendreer.sprite = MyEyeHappy;

        yield return new WaitForSecondsRealtime(1.5f);

        MyHeadSpriteRendreer.sprite = MyEyeOpened;
        
    }

    /// <summary>
    /// Deposit in SampleScene: parent's child 1 is the base and children from index 2 are tails.
    /// With base scale 1 and 5 tails the base pops to 1 + 5*0.02 + 0.08 = 1.18 over 0.2 s, then
    /// settles at 1.10, so each deposited tail adds 0.02.
    /// </summary>
    IEnumerator killsmallcubeOnSpace()
    {
        int killedcounter = 0;
        // Read before any tween; only x is used, and DOScale with a float sets all three axes to
        // it.
        float currentScale = transform.parent.gameObject.transform.GetChild(1).transform.localScale.x;
        

        for (int i = 2; i < transform.parent.gameObject.transform.childCount; i++)
        {
            // Counted once per tail child present when the loop starts; the count feeds both the
            // saved total and the growth.
            killedcounter++;

            
                // Colliders go off first so the tails flying into the base raise no further
                // trigger contacts.
                transform.parent.gameObject.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
            

            // Empties the parent's body list; index 0 is added back after the tails are destroyed.
            transform.parent.gameObject.GetComponent<AiControl>().BodyParts.Clear();
            // Each tail moves to the base and shrinks to 0.2 over 0.4 s; the 0.5 s wait below lets
            // both tweens finish before destruction.
            transform.parent.gameObject.transform.GetChild(i).gameObject.transform.DOMove(transform.parent.gameObject.transform.GetChild(1).transform.position, 0.4f);
            transform.parent.gameObject.transform.GetChild(i).gameObject.transform.DOScale(0.2f, 0.4f);

        }

        yield return new WaitForSecondsRealtime(0.5f);

        for (int i = 2; i < transform.parent.gameObject.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the indices stay
            // stable through this loop.
            Destroy(transform.parent.gameObject.transform.GetChild(i).gameObject);
        }

        // Adds to the saved count on the HeadBehaviour of this object's first child.
        transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved += killedcounter;
        // Restores the parent's first child as the only body part, so later AddBodyPart calls
        // build from it again.
        transform.parent.gameObject.GetComponent<AiControl>().BodyParts.Add(transform.parent.gameObject.transform.GetChild(0));

        // Pickups are allowed again here, while the base bounce below still runs.
        preventadding = false;

        float scaletoApply = currentScale + killedcounter * 0.02f+0.08f;
        transform.parent.gameObject.transform.GetChild(1).transform.DOScale(scaletoApply, 0.2f);
        yield return new WaitForSecondsRealtime(0.2f);
        transform.parent.gameObject.transform.GetChild(1).transform.DOScale(scaletoApply-0.08f, 0.1f);
    }

    /// <summary>
    /// Team deposit: same steps as the single version, but the base is AiControl.TeamBase and every
    /// child from index 1 counts as a tail, since the base is not a child. The count also goes to a
    /// static team total chosen by enemy.
    /// </summary>
    IEnumerator killsmallcubeOnSpaceTeam()
    {

        int killedcounter = 0;
        float currentScale = transform.parent.GetComponent<AiControl>().TeamBase.transform.localScale.x;

        for (int i = 1; i < transform.parent.gameObject.transform.childCount; i++)
        {
            killedcounter++;

            transform.parent.gameObject.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;

            transform.parent.gameObject.GetComponent<AiControl>().BodyParts.Clear();
            transform.parent.gameObject.transform.GetChild(i).gameObject.transform.DOMove(transform.parent.GetComponent<AiControl>().TeamBase.transform.position,0.4f);
            transform.parent.gameObject.transform.GetChild(i).gameObject.transform.DOScale(0.2f, 0.4f);

        }

        yield return new WaitForSecondsRealtime(0.5f);

        for (int i = 1; i < transform.parent.gameObject.transform.childCount; i++)
        {
            Destroy(transform.parent.gameObject.transform.GetChild(i).gameObject);
        }

        transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved += killedcounter;
        // enemy 0 adds to IXMEDEXGlobal.Enemy; any other value, including 1, adds to Alliance.
        if (enemy == 0)
        {
            IXMEDEXGlobal.Enemy += killedcounter;
        }
        else
        {
            IXMEDEXGlobal.Alliance += killedcounter;
        }

        transform.parent.gameObject.GetComponent<AiControl>().BodyParts.Add(transform.parent.gameObject.transform.GetChild(0));

        preventadding = false;

        // Same growth as the single version: base scale 2 with 3 tails bounces to 2.14, then
        // settles at 2.06.
        float scaletoApply = currentScale + killedcounter * 0.02f + 0.08f;
        transform.parent.GetComponent<AiControl>().TeamBase.transform.DOScale(scaletoApply, 0.2f);
        yield return new WaitForSecondsRealtime(0.2f);
        transform.parent.GetComponent<AiControl>().TeamBase.transform.DOScale(scaletoApply - 0.08f, 0.1f);
    }

    /// <summary>
    /// Tail contacts move the piece under this collector's parent through AiControl.AddBodyPart;
    /// Spaces contacts start a deposit when the space is this collector's base.
    /// </summary>
    private void OnTriggerEnter(Collider Col)
    {
        if (SceneManager.GetActiveScene().name == "SampleScene")
        {
            if (!preventadding)
            {
                if (Col.gameObject.tag == "Tail")
                {
                    // A tail with no parent is loose: it takes this collector's tail sprite, white
                    // tint, the happy face and an effect.
                    if (Col.gameObject.transform.parent == null)
                    {
                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                        StartCoroutine("HappyForAmoment");
                        Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                        // Assigning transform.parent keeps the tail's world position, so it joins
                        // the body where it was touched.
                        Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                        Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().AddBodyPart(Col.gameObject.transform);
                        
                    }
                    else if (Col.gameObject.transform.parent.gameObject != transform.parent.gameObject)
                    {
                        // A tail already under another collector is stolen; a tail under this
                        // collector's own parent matches neither branch, so nothing happens.
                        if (Col.gameObject.transform.parent.gameObject.tag == "Ai")
                        {
                            // The scan starts at 1, so index 0 of the owner's list is never
                            // removed; the tail leaves the owner's list before being reparented
                            // here.
                            for (int i = 1; i < Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts.Count; i++)
                            {
                                if (Col.gameObject.transform == Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts[i])
                                {
                                    Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts.RemoveAt(i);
                                }
                            }

                            Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                            Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                            Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                            Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                            Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().AddBodyPart(Col.gameObject.transform);
                        }
                        else if (Col.gameObject.transform.parent.gameObject.tag == "Player")
                        {
                            // Same steal from a Player-tagged owner, using PlayerController's list
                            // instead of AiControl's; steals don't show the happy face.
                            for (int i = 1; i < Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().BodyParts.Count; i++)
                            {
                                if (Col.gameObject.transform == Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().BodyParts[i])
                                {
                                    Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().BodyParts.RemoveAt(i);
                                }
                            }

                            Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                            Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                            Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                            Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                            Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().AddBodyPart(Col.gameObject.transform);
                        }
                    }
                }
                else if (Col.gameObject.tag == "Spaces")
                {
                    // Only this collector's own base, which Start parented beside it, counts;
                    // reaching it also clears BackToBase and nailPurchased on AiControl.
                    if (Col.gameObject.transform.parent == transform.parent)
                    {
                        transform.parent.GetComponent<AiControl>().BackToBase = false;
                        transform.parent.GetComponent<AiControl>().nailPurchased = 0;
                        // More than two children means at least one tail beyond the first child
                        // and the base; with none, no deposit starts and preventadding stays
                        // false.
                        if (transform.parent.gameObject.transform.childCount > 2)
                        {
                            preventadding = true;
                            StartCoroutine("killsmallcubeOnSpace");
                        }
                    }
                }
            }
        }
        else if(SceneManager.GetActiveScene().name == "TEAM")
        {
            if (!preventadding)
            {
                if (Col.gameObject.tag == "Tail")
                {
                    if (Col.gameObject.transform.parent == null)
                    {
                        Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                        StartCoroutine("HappyForAmoment");
                        Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                        Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().AddBodyPart(Col.gameObject.transform);

                    }
                    else if (Col.gameObject.transform.parent.gameObject.tag == "Ai")
                    {
                        // A tail owned by an Ai is stolen only when the owner's collector has a
                        // different enemy value, so collectors with equal values don't take from
                        // each other.
                        if (Col.gameObject.transform.parent.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().enemy != enemy)
                        {
                            if (Col.gameObject.transform.parent.gameObject != transform.parent.gameObject)
                            {
                                if (Col.gameObject.transform.parent.gameObject.tag == "Ai")
                                {
                                    for (int i = 1; i < Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts.Count; i++)
                                    {
                                        if (Col.gameObject.transform == Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts[i])
                                        {
                                            Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts.RemoveAt(i);
                                        }
                                    }

                                    Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                                    Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                                    Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                                    Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                                    Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().AddBodyPart(Col.gameObject.transform);
                                }
                                else if (Col.gameObject.transform.parent.gameObject.tag == "Player")
                                {
                                    for (int i = 1; i < Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().BodyParts.Count; i++)
                                    {
                                        if (Col.gameObject.transform == Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().BodyParts[i])
                                        {
                                            Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().BodyParts.RemoveAt(i);
                                        }
                                    }

                                    Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                                    Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                                    Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                                    Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                                    Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().AddBodyPart(Col.gameObject.transform);
                                }
                            }
                        }
                    }
                    else if (Col.gameObject.transform.parent.gameObject.tag == "Player")
                    {
                        // Player-owned tails are taken only by collectors whose enemy is not 1, so
                        // the player's own team leaves them alone.
                        if (enemy != 1)
                        {
                            if (Col.gameObject.transform.parent.gameObject != transform.parent.gameObject)
                            {
                                if (Col.gameObject.transform.parent.gameObject.tag == "Ai")
                                {
                                    for (int i = 1; i < Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts.Count; i++)
                                    {
                                        if (Col.gameObject.transform == Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts[i])
                                        {
                                            Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts.RemoveAt(i);
                                        }
                                    }

                                    Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                                    Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                                    Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                                    Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                                    Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().AddBodyPart(Col.gameObject.transform);
                                }
                                else if (Col.gameObject.transform.parent.gameObject.tag == "Player")
                                {
                                    for (int i = 1; i < Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().BodyParts.Count; i++)
                                    {
                                        if (Col.gameObject.transform == Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().BodyParts[i])
                                        {
                                            Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().BodyParts.RemoveAt(i);
                                        }
                                    }

                                    Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                                    Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                                    Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                                    Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                                    Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().AddBodyPart(Col.gameObject.transform);
                                }
                            }
                        }
                    }

                }
                else if (Col.gameObject.tag == "Spaces")
                {
                    if (SceneManager.GetActiveScene().name == "TEAM")
                    {
                        // A collector deposits only at a space whose SpaceType.type equals its
                        // enemy value.
                        if (enemy == Col.gameObject.GetComponent<SpaceType>().type)
                        {
                            transform.parent.GetComponent<AiControl>().BackToBase = false;
                            transform.parent.GetComponent<AiControl>().nailPurchased = 0;
                            // In TEAM the base is not a child, so any child past the first already
                            // means a tail.
                            if (transform.parent.gameObject.transform.childCount > 1)
                            {
                                preventadding = true;
                                StartCoroutine("killsmallcubeOnSpaceTeam");
                            }
                        }
                    }
                }
            }
        }
    }

    private void Awake()
    {
        // Seeds the last x before the first Update so velocity starts from the spawn position.
        lastPos = transform.position.x;
    }

    private void Update()
    {
        velocityx = transform.position.x - lastPos;
        lastPos = transform.position.x;

        // Flips only on a change of direction; zero motion keeps the current facing.
        if (velocityx > 0f && facingLeft)
        {
            facingLeft = false;
            // Abs keeps the sprite's size and sets only the sign of x; the mirrored transform is
            // the first child of the parent's first child.
            transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale = new Vector3(Mathf.Abs(transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.x), transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.y, transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.z);

        }
        else if (velocityx < 0f && !facingLeft)
        {
            facingLeft = true;
            // A negative x scale mirrors that same transform to face left.
            transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale = new Vector3(-Mathf.Abs(transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.x), transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.y, transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.z);
        }
    }
}
