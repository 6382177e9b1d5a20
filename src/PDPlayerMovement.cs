/*
 * Drives the player character. FixedUpdate turns joystick input into Rigidbody velocity,
 * OnCollisionEnter grabs a "Target" rival by parenting it above the player, and lifting the finger
 * in Update throws it. The animator's CurrentStat integer carries every animation; the grab and
 * throw coroutines set it, and Update sets it from speed and the re-rolled randomWalking variant
 * while the player walks with empty hands. Falling below y = -4 shows the camera's Continuebutton,
 * hides the player and makes one ad call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PDPlayerMovement : MonoBehaviour
{

    public Joystick joystick;
    Rigidbody rb;
    public bool Walk = true;
    public float Speed;
    Vector3 VelocityExpectY;
    public GameObject CollectedGameObject;
    public Animator MyAnim;
    public bool HaveSomethingInTheHand;
    int randomWalking;
    public GameObject TapToContiniue;
    /// <summary>
    /// OnCollisionEnter re-rolls this to 1..3 on every collision. A grab needs 2 or 3, so about two
    /// collisions in three can grab.
    /// </summary>
    int vulnerbale;
    /// <summary>
    /// Stops the ad from being requested more than once per instance.
    /// </summary>
    bool isShowAds;
    // Start is called before the first frame update
    void Start()
    {
        Camera.main.GetComponent<WCameraFollow>().FollowedObject = this.transform;
        MyAnim = transform.Find("Chr_v001").GetComponent<Animator>();
        joystick = FindObjectOfType<Joystick>();
        rb = GetComponent<Rigidbody>();
        StartCoroutine("RandomWalkingType");
        PlayerPrefs.SetString("OurPlayerAvatar", this.transform.Find("Chr_v001").gameObject.GetComponent<Animator>().avatar.name);
    }

    public void Scale()
    {
        // DOScale with a float sets a uniform scale from the x component, so 1 becomes 1.1 over
        // 0.4s. The static camera offsets grow by 5% (10 becomes 10.5) for WCameraFollow to ease
        // toward.
        this.transform.DOScale(this.transform.localScale.x * 1.1f, 0.4f);
        WCameraFollow.newyoffset *= 1.05f;
        WCameraFollow.newzoffset *= 1.05f;
        Camera.main.GetComponent<WCameraFollow>().DoSize();
    }
    IEnumerator PickToWalkPick()
    {
        yield return new WaitForSecondsRealtime(1f);
        MyAnim.SetInteger("CurrentStat", 6);
    }
    public void PickedUpAnimationTrigger()
    {
        StartCoroutine("PickedUpAnim");
    }

    IEnumerator PickedUpAnim()
    {
        MyAnim.SetInteger("CurrentStat", 8);
        yield return new WaitForSecondsRealtime(1f);
        MyAnim.SetInteger("CurrentStat", 9);
    }
    IEnumerator FromThrowTowalk()
    {
        // Release order: make the body physical, push it 250 forward and 350 up, then unparent it.
        // Its box collider stays off for 0.2s while it leaves the hand. HaveSomethingInTheHand
        // clears 1.2s after release, so no new grab can start before then.
        CollectedGameObject.GetComponent<Rigidbody>().isKinematic = false;
        CollectedGameObject.GetComponent<Rigidbody>().AddForce(this.transform.forward * 250f);
        CollectedGameObject.GetComponent<Rigidbody>().AddForce(0, 350, 0);
        CollectedGameObject.transform.parent = null;
        yield return new WaitForSecondsRealtime(0.2f);
        CollectedGameObject.GetComponent<BoxCollider>().enabled = true;
        yield return new WaitForSecondsRealtime(1f);
        HaveSomethingInTheHand = false;
    }
    IEnumerator RandomWalkingType()
    {
        randomWalking = Random.Range(1, 4);
        yield return new WaitForSecondsRealtime(Random.Range(3f, 6f));
        StartCoroutine("RandomWalkingType");
    }
    void OnCollisionEnter(Collision col)
    {
        vulnerbale = Random.Range(1, 4);
        // Touching Arena switches Walk back on after it has been cleared.
        if (col.gameObject.tag == "Arena" && !Walk)
        {
            Walk = true;
        }
        else if (col.gameObject.tag == "Target" && vulnerbale > 1 && !col.gameObject.GetComponent<EnemyBehaviour>().HaveSomethingInTheHand && !HaveSomethingInTheHand)
        {
            // Grabbing needs both hands empty. The rival's agent, physics and collider are
            // switched off so its transform can be parented and tweened to (0.015, 2.2, 0) above
            // the player.
            col.gameObject.GetComponent<EnemyBehaviour>().Walk = false;
            col.gameObject.GetComponent<EnemyBehaviour>().isjump = true;
            col.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            CollectedGameObject = col.gameObject;
            col.gameObject.transform.parent = this.gameObject.transform;
            col.gameObject.GetComponent<EnemyBehaviour>().WhoShootedMe = this.gameObject;
            HaveSomethingInTheHand = true;
            MyAnim.SetInteger("CurrentStat", 5);
            col.gameObject.GetComponent<EnemyBehaviour>().IsInHand = true;
            col.gameObject.GetComponent<EnemyBehaviour>().PickedUpAnimationTrigger();
            StartCoroutine("PickToWalkPick");
            col.gameObject.transform.DOLocalMove(new Vector3(0.015f, 2.2f, 0), 0.8f);
            col.gameObject.transform.DOLocalRotate(new Vector3(0, 180, 0), 0.5f);
        }
    }

    private void FixedUpdate()
    {
        if (Walk)
        {
            // Y velocity is kept so gravity still acts. Facing only changes while the screen is
            // held and the body is moving.
            rb.velocity = new Vector3(joystick.Horizontal * Speed, rb.velocity.y, joystick.Vertical * Speed);
            if (Input.GetMouseButton(0))
            {
                VelocityExpectY = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                if (rb.velocity != Vector3.zero)
                {
                    transform.rotation = Quaternion.LookRotation(VelocityExpectY);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0) && HaveSomethingInTheHand && CollectedGameObject.transform.parent == transform)
        {
            // Stops the pending carry tweens so they do not keep moving the body after it is
            // released.
            CollectedGameObject.transform.DOKill();
            MyAnim.SetInteger("CurrentStat", 7);
            StartCoroutine("FromThrowTowalk");
        }
        if (!HaveSomethingInTheHand && Walk)
        {
            // A speed of exactly 0.2 matches neither branch and leaves the state unchanged.
            // Otherwise, for example, randomWalking 2 selects state 3.
            if (rb.velocity.magnitude < 0.2f)
            {
                MyAnim.SetInteger("CurrentStat", 1);
            }
            else if (rb.velocity.magnitude > 0.2f)
            {
                if (randomWalking == 1)
                {
                    MyAnim.SetInteger("CurrentStat", 2);
                }
                else if (randomWalking == 2)
                {
                    MyAnim.SetInteger("CurrentStat", 3);
                }
                else if (randomWalking == 3)
                {
                    MyAnim.SetInteger("CurrentStat", 4);
                }
            }
        }
        if (transform.position.y < -4)
        {
            // The ad check below runs later in this same call, so the ad is requested in the frame
            // the player falls even though the object is deactivated.
            Camera.main.GetComponent<WCameraFollow>().Continuebutton.SetActive(true);
            this.gameObject.SetActive(false);
        }
        if (Camera.main.GetComponent<WCameraFollow>().Continuebutton.activeSelf && !isShowAds)
        {
            CallShowAds();
            isShowAds = true;
        }
    }
    public void CallShowAds()
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass(
        "com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>(
        "currentActivity");

        currentActivity.Call("show_Inter_Ad");
    }
}
