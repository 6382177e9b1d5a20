/*
 * Drives the human player. FixedUpdate sets horizontal velocity from the joystick unless
 * StopMoving is set. Update faces the movement while the screen is held, and on release throws the
 * child named Sphere and spawns a replacement. SnowBallBehaviour sets StopMoving and WhoShootedMe
 * on hits, and landing on the Arena clears StopMoving. Falling below -4 spends a shared revive or
 * ends the round with an ad and the lose screen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class OurPlayerMovement : MonoBehaviour
{
    //玩家吃到道具增大时的特效
    public GameObject sizeUp, sizeUp1;
    //摇杆用来输入方向
    public Joystick joystick;
    //获取玩家刚体
    Rigidbody rb;
    //玩家移动速度
    public float Speed;
    //玩家旋转
    Vector3 onlyyvelocity;
    //雪球子物体
    public GameObject SnowBallChild;
    //要生成在玩家脚下的小雪球(玩家身体的大小也是完全有赖于小雪球的大小，小雪球大身体就跟着大)
    public GameObject newball;
    //是否被其他雪球击中(被击中时不能移动，需要其他代码来控制)
    public bool StopMoving;
    //击败玩家对象，用于玩家游戏失败图标展示被击败来源
    public GameObject WhoShootedMe;
    public GameObject lose;
    //击败数量
    public int killnum;

    // Start is called before the first frame update
    void Start()
    {
        joystick = GameObject.FindObjectOfType<Joystick>();
        rb = GetComponent<Rigidbody>();
    }

    //增大相关
    public void Scale()
    {
        KGlobal.addnum++;
        sizeUp.SetActive(true);
        KGlobal.PlayerKillsNumber++;
        // The first three calls per round grow the body 1.5x and later ones 1.1x, because addnum
        // is shared and reset only in KGlobal.Start: scale 1 goes to 1.5, 2.25, 3.375, then
        // 3.7125. The target is taken from the current scale, so a call during a running tween
        // compounds from the mid-tween value.
        if (KGlobal.addnum <= 3)
        {
            transform.DOScale(transform.localScale.x * 1.5f, 0.4f);
            KCameraFollow.newyoffset *= 1.1f;
            KCameraFollow.newzoffset *= 1.1f;
        }
        else
        {
            transform.DOScale(transform.localScale.x * 1.1f, 0.4f);

            KCameraFollow.newyoffset *= 1.1f;
            KCameraFollow.newzoffset *= 1.1f;
        }
        Invoke("time", 2.0f);

    }

    void time()
    {
        sizeUp.SetActive(false);
    }
    void time1()
    {
        sizeUp1.SetActive(false);
    }
    private void FixedUpdate()
    {
        if (StopMoving == false)
        {
            //玩家前后左右移动
            rb.velocity = new Vector3(joystick.Horizontal * Speed, rb.velocity.y, joystick.Vertical * Speed);
        }
    }

    //生成小雪球
    public void createnewball()
    {
        // The copy is parented to this player; SnowBallBehaviour.Awake renames it Sphere, which is
        // how Update finds it.
        Instantiate(newball, transform);
    }
    //当载入游戏时要判断玩家是否已经回到撕碎区域，有些情况玩家被击出去后，游戏开始时玩家还在撕碎区域外
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Arena")
        {
            StopMoving = false;
        }
    }
    void CallshowAd()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad");
    }
    // Update is called once per frame
    void Update()
    {
        //鼠标点击让玩家朝着摇杆方向
        if (Input.GetMouseButton(0))
        {
            onlyyvelocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
            if (rb.velocity != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(onlyyvelocity);
            }
        }

        //鼠标释放时发射小雪球
        if (Input.GetMouseButtonUp(0))
        {

            SnowBallChild = transform.Find("Sphere").gameObject;

            // A ball must have grown past 0.4 along z before it can be thrown; a smaller one stays
            // attached.
            if (SnowBallChild.transform.localScale.z > 0.4f)
            {
                // Killing the grow tweens and unparenting frees the ball from the body; ShotAngle
                // keeps the throw direction for hits after it has no parent.
                SnowBallChild.gameObject.transform.DOKill(false);
                SnowBallChild.transform.parent = null;
                SnowBallChild.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                SnowBallChild.GetComponent<SnowBallBehaviour>().ShotAngle = transform.forward;

                SnowBallChild.GetComponent<Rigidbody>().AddForce(transform.forward * 800f);
                Instantiate(newball, transform);

            }
        }

        if (transform.position.y < -4.0f)
        {
            if(KGlobal.revivenum >0)
            {
                KGlobal.revivenum--;
                // Respawns at (25, 0.55, 0) and shows sizeUp1 for five seconds.
                transform.position = Vector3.zero+Vector3.right*25+Vector3.up*0.55f;
                sizeUp1.SetActive(true);
                Invoke("time1", 5.0f);
            }
            else {
            // Deactivating stops this Update, so the defeat branch runs once; without a recorded
            // shooter ByKillName keeps the value set in KGlobal.Start.
            gameObject.SetActive(false);
            if (WhoShootedMe != null)
            {
                KGlobal.ByKillName = WhoShootedMe.gameObject.transform.GetChild(0).name;
            }
            CallshowAd();

            lose.SetActive(true);

            }
        }

    }
}
