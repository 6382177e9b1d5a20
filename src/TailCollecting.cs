/*
 * Drives the player's head in two scenes: it picks up loose or stolen tail pieces on trigger
 * contact and banks them when it reaches its space. Start loads the chosen character's eye, tail
 * and space assets from IXMEDEXGlobal on the main camera, starts blinking and spawns a space; in
 * "TEAM" it also gives those sprites and the space to AI objects named "Friend". OnTriggerEnter
 * moves collected tails under this object's parent and registers them with PlayerController.
 * Touching the matching space starts a banking coroutine that pulls the pieces in, destroys them,
 * adds score and grows the space. Update mirrors the head sprite toward the direction of
 * horizontal motion.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TailCollecting : MonoBehaviour {

    public GameObject Image1;
    public GameObject Image2;

    public Sprite MyEyeOpened;
    public Sprite MyEyeClosed;
    public Sprite MyEyeHappy;
    public Sprite MyTail;

    /// <summary>
    /// Horizontal displacement since the previous frame, recomputed in Update; only its sign is
    /// used.
    /// </summary>
    float velocityx;
    float lastPos;
    /// <summary>
    /// Holds the current facing so the sprite is mirrored once per change of direction rather than
    /// every frame.
    /// </summary>
    bool facingLeft;

    SpriteRenderer MyHeadSpriteRendreer;

    /// <summary>
    /// True from the moment a bank starts until its coroutine has destroyed the banked pieces;
    /// while it is set, OnTriggerEnter ignores every collider, so no tail can join a body that is
    /// being emptied.
    /// </summary>
    bool preventadding = false;

    public GameObject SizeUp, Su;

    public ParticleSystem psCollecting;

    /// <summary>
    /// DOKill stops any fade left over from an earlier bank so it cannot override this one. SizeUp
    /// then fades in over 0.3 s, stays for 2 s of real time and fades out over 0.2 s, and Su is
    /// deactivated in the same frame.
    /// </summary>
    IEnumerator sizeupMsg()
    {
        Su.SetActive(true);
        SizeUp.GetComponent<SpriteRenderer>().DOKill();
        SizeUp.GetComponent<SpriteRenderer>().DOFade(1f, 0.3f);
        yield return new WaitForSecondsRealtime(2.0f);
        SizeUp.GetComponent<SpriteRenderer>().DOFade(0f, 0.2f);
        Su.SetActive(false);
    }

    void Start () {
        // Outside these two scene names Start does nothing, and the head renderer stays unset.
        if (SceneManager.GetActiveScene().name == "SampleScene")
        {
            // "CurrentChar" is stored 1-based with a default of 1, so subtracting 1 gives the list
            // index: a stored 3 selects element 2 of each IXMEDEXGlobal list.
            MyEyeOpened = Camera.main.GetComponent<IXMEDEXGlobal>().EyeOpened[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            MyEyeClosed = Camera.main.GetComponent<IXMEDEXGlobal>().EyeClosed[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            MyEyeHappy = Camera.main.GetComponent<IXMEDEXGlobal>().EyeHappy[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            MyTail = Camera.main.GetComponent<IXMEDEXGlobal>().Tail[PlayerPrefs.GetInt("CurrentChar", 1) - 1];

            // The head renderer is this object's first child. CloseAndOpen and HappyForAmoment
            // write to it, so it has to be assigned before the coroutine starts.
            MyHeadSpriteRendreer = transform.GetChild(0).GetComponent<SpriteRenderer>();
            MyHeadSpriteRendreer.sprite = MyEyeOpened;

            StartCoroutine("CloseAndOpen");

            // The space spawns at the head's position, rotated 90 degrees about X, and becomes a
            // sibling of the head. OnTriggerEnter later recognises it as this player's own space
            // because they share a parent.
            GameObject myspace = Instantiate(Camera.main.GetComponent<IXMEDEXGlobal>().Space[PlayerPrefs.GetInt("CurrentChar", 1) - 1], transform.position, Quaternion.Euler(90, 0, 0));
            myspace.transform.parent = transform.parent;
        }

        else if (SceneManager.GetActiveScene().name == "TEAM")
        {
            MyEyeOpened = Camera.main.GetComponent<IXMEDEXGlobal>().EyeOpened[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            MyEyeClosed = Camera.main.GetComponent<IXMEDEXGlobal>().EyeClosed[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            MyEyeHappy = Camera.main.GetComponent<IXMEDEXGlobal>().EyeHappy[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
            MyTail = Camera.main.GetComponent<IXMEDEXGlobal>().Tail[PlayerPrefs.GetInt("CurrentChar", 1) - 1];

            MyHeadSpriteRendreer = transform.GetChild(0).GetComponent<SpriteRenderer>();
            MyHeadSpriteRendreer.sprite = MyEyeOpened;

            StartCoroutine("CloseAndOpen");

            GameObject myspace = Instantiate(Camera.main.GetComponent<IXMEDEXGlobal>().Space[PlayerPrefs.GetInt("CurrentChar", 1) - 1], transform.position, Quaternion.Euler(90, 0, 0));
            // In TEAM the space is left unparented and is reached through
            // PlayerController.TeamBase instead. killsmallcubeOnSpaceTeam reads TeamBase for its
            // target position and scale.
            transform.parent.GetComponent<PlayerController>().TeamBase = myspace;

            // Each AI whose name contains "Friend" joins the player's team. Its enemy value is set
            // to 1, which the TEAM stealing check uses to spare its pieces, and it receives the
            // player's sprites, the team base and a new blink loop.
            foreach (GameObject TeamPart in GameObject.FindGameObjectsWithTag("Ai"))
            {
                if (TeamPart.gameObject.name.Contains("Friend"))
                {
                    TeamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().enemy = 1;
                    TeamPart.gameObject.GetComponent<AiControl>().TeamBase =myspace;
                    TeamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyEyeOpened = MyEyeOpened;
                    TeamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyEyeHappy = MyEyeHappy;
                    TeamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyEyeClosed = MyEyeClosed;
                    TeamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyTail = MyTail;

                    // The AI's head renderer is the first child of its first child.
                    TeamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyHeadSpriteRendreer = TeamPart.gameObject.transform.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>();
                    TeamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().MyHeadSpriteRendreer.sprite = MyEyeOpened;
                    TeamPart.gameObject.transform.GetChild(0).GetComponent<TailCollectingAi>().triggercloseandopen();
                }
            }
            // Type 1 marks the shared team space; banking in TEAM only starts on a space with this
            // type.
            myspace.GetComponent<SpaceType>().type = 1;
        }
    }

    /// <summary>
    /// Loops without end: eyes stay closed for 0.2 s and open for a random 2 to 3 s, then the
    /// coroutine starts a new copy of itself by name. Real-time waits keep the blink running when
    /// Time.timeScale changes.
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
    /// Shows the happy face for 1.5 s of real time after a pickup, then returns to open eyes. A
    /// blink running at the same time can replace it sooner.
    /// </summary>
    IEnumerator HappyForAmoment()
    {
        MyHeadSpriteRendreer.sprite = MyEyeHappy;
        yield return new WaitForSecondsRealtime(1.5f);
        MyHeadSpriteRendreer.sprite = MyEyeOpened;
    }

    /// <summary>
    /// Banks the body in the single-player scene. The parent's children 0 and 1 are kept, and every
    /// later child is a collected piece. With 7 children, 5 pieces fly to child 1 and killedcounter
    /// ends at 5.
    /// </summary>
    IEnumerator killsmallcubeOnSpace()
    {
        transform.parent.GetComponent<PlayerController>().startParticleForAmoment();
        int killedcounter = 0;
        // Resets speed to 8, dropping the 0.15 that each pickup added.
        transform.parent.GetComponent<PlayerController>().SpeedOfBigCube = 8f;
        // Child 1's current X scale is the base that the growth below adds to.
        float currentScale = transform.parent.gameObject.transform.GetChild(1).transform.localScale.x;

        for (int i = 2; i < transform.parent.gameObject.transform.childCount; i++)
        {
            killedcounter += 1;
            // Disabling each piece's collider stops it from triggering anything during its 0.4 s
            // flight.
            transform.parent.gameObject.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
            // Empties the body list so the controller stops steering the departing pieces; child 0
            // is added back after they are destroyed.
            transform.parent.gameObject.GetComponent<PlayerController>().BodyParts.Clear();
            transform.parent.gameObject.transform.GetChild(i).gameObject.transform.DOMove(transform.parent.gameObject.transform.GetChild(1).transform.position,0.4f);
            transform.parent.gameObject.transform.GetChild(i).gameObject.transform.DOScale(0.2f, 0.4f);
        }

        Su.GetComponent<Text>().text = "+" + killedcounter;
        StartCoroutine("sizeupMsg");

        // Waits out the 0.4 s move and shrink tweens before destroying the pieces.
        yield return new WaitForSecondsRealtime(0.5f);

        // Destroy takes effect at the end of the frame, so childCount and the indices stay stable
        // while this loop runs.
        for (int i = 2; i < transform.parent.gameObject.transform.childCount; i++)
        {
            Destroy(transform.parent.gameObject.transform.GetChild(i).gameObject);
        }

        // The HeadBehaviour on this object's first child keeps a running total of banked pieces.
        transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved += killedcounter;

        Camera.main.GetComponent<IXMEDEXGlobal>().CurrentScore += killedcounter;
        Camera.main.GetComponent<IXMEDEXGlobal>().ScoreUpdate();

        // Child 0 becomes the only body part again, so new pickups attach behind it.
        transform.parent.gameObject.GetComponent<PlayerController>().BodyParts.Add(transform.parent.gameObject.transform.GetChild(0));
        // Clearing the flag only after the pieces are gone lets OnTriggerEnter accept tails again.
        preventadding = false;

        // The scale grows by 0.02 per piece with a 0.08 overshoot. A base of 1.0 with 5 pieces
        // pops to 1.18 over 0.2 s, then settles to 1.10 over 0.1 s.
        transform.parent.gameObject.transform.GetChild(1).transform.DOScale(currentScale + killedcounter*0.02f + 0.08f, 0.2f);
        yield return new WaitForSecondsRealtime(0.2f);
        transform.parent.gameObject.transform.GetChild(1).transform.DOScale(currentScale + killedcounter*0.02f, 0.1f);
    }

    /// <summary>
    /// Team version of the bank: only child 0 is kept, so every child from index 1 is banked. The
    /// pieces fly to PlayerController.TeamBase, and the team base grows instead of child 1.
    /// </summary>
    IEnumerator killsmallcubeOnSpaceTeam()
    {
        transform.parent.GetComponent<PlayerController>().SpeedOfBigCube = 8f;
        transform.parent.GetComponent<PlayerController>().startParticleForAmoment();
        int killedcounter = 0;
        float currentScale = transform.parent.GetComponent<PlayerController>().TeamBase.transform.localScale.x;

        for (int i = 1; i < transform.parent.gameObject.transform.childCount; i++)
        {
            killedcounter += 1;
            transform.parent.gameObject.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
            transform.parent.gameObject.GetComponent<PlayerController>().BodyParts.Clear();
            transform.parent.gameObject.transform.GetChild(i).gameObject.transform.DOMove(transform.parent.gameObject.GetComponent<PlayerController>().TeamBase.transform.position, 0.4f);
            transform.parent.gameObject.transform.GetChild(i).gameObject.transform.DOScale(0.2f, 0.4f);
        }

        Su.GetComponent<Text>().text = "+" + killedcounter;
        StartCoroutine("sizeupMsg");
        yield return new WaitForSecondsRealtime(0.5f);

        for (int i = 1; i < transform.parent.gameObject.transform.childCount; i++)
        {
            Destroy(transform.parent.gameObject.transform.GetChild(i).gameObject);
        }

        transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved += killedcounter;

        Camera.main.GetComponent<IXMEDEXGlobal>().CurrentScore += killedcounter;
        // The static Alliance total also counts the banked pieces, on top of the player's own
        // score.
        IXMEDEXGlobal.Alliance += killedcounter;
        Camera.main.GetComponent<IXMEDEXGlobal>().ScoreUpdate();

        transform.parent.gameObject.GetComponent<PlayerController>().BodyParts.Add(transform.parent.gameObject.transform.GetChild(0));
        preventadding = false;

        // Uses the same growth of 0.02 per piece with a 0.08 pop, applied to the team base.
        transform.parent.gameObject.GetComponent<PlayerController>().TeamBase.transform.DOScale(currentScale + killedcounter * 0.02f+0.08f,0.2f);
        yield return new WaitForSecondsRealtime(0.2f);
        transform.parent.gameObject.GetComponent<PlayerController>().TeamBase.transform.DOScale(currentScale + killedcounter * 0.02f, 0.1f);

    }

    /// <summary>
    /// Handles every pickup and bank, but only in "SampleScene" and "TEAM", and only while no bank
    /// is running.
    /// </summary>
    void OnTriggerEnter(Collider Col)
    {
        if (SceneManager.GetActiveScene().name == "SampleScene")
        {
            if (!preventadding)
            {
                if (Col.gameObject.tag == "Tail")
                {
                    // A tail with no parent lies loose in the level and can be taken directly.
                    if (Col.gameObject.transform.parent == null)
                    {
                        // A stored 0 under the first-game key means the tutorial is active, so the
                        // first pickup swaps Image1 for Image2.
                        if (PlayerPrefs.GetInt("IXMEDEXFirstGame") == 0)
                        {
                            Image1.SetActive(false);
                            Image2.SetActive(true);
                        }

                        // Gives the piece's sprite child this character's tail and resets its tint
                        // to white so it matches the new owner.
                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;

                        StartCoroutine("HappyForAmoment");

                        // Each pickup adds 0.15 to speed, so four pickups from 8 reach 8.6;
                        // banking resets it.
                        transform.parent.GetComponent<PlayerController>().SpeedOfBigCube += 0.15f;

                        Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                        // Reparenting under this object's parent puts the piece among the children
                        // that the banking loops walk. AddBodyPart then makes the controller pull
                        // it along.
                        Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                        Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().AddBodyPart(Col.gameObject.transform);
                        transform.GetComponent<AudioSource>().Play();
                    }

                    else if (Col.gameObject.transform.parent.gameObject != transform.parent.gameObject && Col.gameObject.transform.parent.gameObject.tag == "Ai")
                    {
                        // A tail still parented to another object tagged "Ai" is stolen. The
                        // search starts at index 1, skipping that AI's first entry, and removes
                        // this piece from the AI's BodyParts before the player takes it over.
                        for (int y = 1; y < Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts.Count; y++)
                        {
                            if (Col.gameObject.transform == Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts[y])
                            {
                                Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts.RemoveAt(y);
                            }
                        }

                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;

                        
                        Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                        transform.parent.GetComponent<PlayerController>().SpeedOfBigCube += 0.15f;
                        Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                        Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().AddBodyPart(Col.gameObject.transform);
                        transform.GetComponent<AudioSource>().Play();
                    }
                }

                else if (Col.gameObject.tag == "Spaces")
                {
                    // Only this player's own space counts; in SampleScene it is the head's sibling
                    // created in Start.
                    if (Col.gameObject.transform.parent == transform.parent)
                    {
                        // More than two children means there is at least one collected piece
                        // beyond the two kept children.
                        if (transform.parent.gameObject.transform.childCount > 2)
                        {
                            if (PlayerPrefs.GetInt("IXMEDEXFirstGame") == 0)
                            {
                                Image2.SetActive(false);
                                // The first bank ends the tutorial: it hides Image2 and stores 1,
                                // so later games skip it.
                                PlayerPrefs.SetInt("IXMEDEXFirstGame", 1);
                            }
                            // The flag is raised before the coroutine starts, so triggers from the
                            // same frame are already ignored.
                            preventadding = true;
                            StartCoroutine("killsmallcubeOnSpace");
                        }
                    }
                }
            }
        }

        else if (SceneManager.GetActiveScene().name == "TEAM")
        {
            if (!preventadding)
            {
                if (Col.gameObject.tag == "Tail")
                {
                    if (Col.gameObject.transform.parent == null)
                    {
                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;

                        StartCoroutine("HappyForAmoment");

                        Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                        transform.parent.GetComponent<PlayerController>().SpeedOfBigCube += 0.15f;
                        Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));

                        Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().AddBodyPart(Col.gameObject.transform);
                        transform.GetComponent<AudioSource>().Play();
                    }

                    else if (Col.gameObject.transform.parent.gameObject != transform.parent.gameObject && Col.gameObject.transform.parent.gameObject.tag == "Ai" && Col.gameObject.transform.parent.transform.GetChild(0).GetComponent<TailCollectingAi>().enemy != 1)
                    {
                        // In TEAM the added enemy check means only AIs not set to 1 in Start lose
                        // pieces, so teammates keep theirs.
                        for (int y = 1; y < Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts.Count; y++)
                        {
                            if (Col.gameObject.transform == Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts[y])
                            {
                                Col.gameObject.transform.parent.gameObject.GetComponent<AiControl>().BodyParts.RemoveAt(y);
                            }
                        }

                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = MyTail;
                        Col.gameObject.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;


                        transform.parent.GetComponent<PlayerController>().SpeedOfBigCube += 0.15f;
                        Instantiate(psCollecting, Col.transform.position, Quaternion.Euler(-90, 0, 0));
                        Col.gameObject.transform.parent = transform.parent.gameObject.transform;
                        Col.gameObject.transform.parent.gameObject.GetComponent<PlayerController>().AddBodyPart(Col.gameObject.transform);
                        transform.GetComponent<AudioSource>().Play();

                    }
                }

                else if (Col.gameObject.tag == "Spaces")
                {
                    if (SceneManager.GetActiveScene().name == "SampleScene")
                    {
                        if (Col.gameObject.transform.parent == transform.parent)
                        {
                            if (transform.parent.gameObject.transform.childCount > 2)
                            {
                                preventadding = true;
                                StartCoroutine("killsmallcubeOnSpace");
                            }
                        }
                    }

                    else if(SceneManager.GetActiveScene().name == "TEAM")
                    {
                        // Any space of type 1 is accepted, without the shared-parent test, because
                        // the team space is unparented.
                        if (Col.gameObject.GetComponent<SpaceType>().type == 1)
                        {
                            // More than one child means there is at least one piece beyond the
                            // kept child 0.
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

    void Awake()
    {
        // Seeding lastPos here keeps the first Update from measuring a jump from zero.
        lastPos = transform.position.x;
    }

    void Update()
    {
        velocityx = transform.position.x - lastPos;
        lastPos = transform.position.x;
        // Zero displacement matches neither branch, so a head that is standing still keeps its
        // last facing.
        if (velocityx > 0 && facingLeft)
        {
            facingLeft = false;
            // Only the sign of the X scale changes: the absolute value faces right and the negated
            // value faces left. Y, Z and the overall size are left alone. The target is the first
            // child of the parent's first child.
            transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale = new Vector3(Mathf.Abs(transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.x), transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.y, transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.z);
        }
        else if (velocityx < 0 && !facingLeft)
        {
            facingLeft = true;
            transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale = new Vector3(-Mathf.Abs(transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.x), transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.y, transform.parent.gameObject.transform.GetChild(0).transform.GetChild(0).transform.localScale.z);
        }
    }
}
