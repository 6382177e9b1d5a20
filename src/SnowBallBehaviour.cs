/*
 * A snowball that rolls up under a Player or Target carrier and is later thrown by it. Awake names
 * it Sphere and stores the carrier in Mydad. Start tweens it larger and forward over ten seconds
 * and turns its collider on after one real second. OnCollisionEnter settles ball-on-ball hits by
 * comparing x scales, and body hits by stunning and pushing the victim; a carrier that loses its
 * ball gets a new one through createnewball. Update spins a carried ball, runs its tweens only
 * while the carrier moves and removes balls that fall away.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SnowBallBehaviour : MonoBehaviour
{
    public float SnowballSpeed;
    /// <summary>
    /// Becomes true the first frame the ball has no parent, which stops the manual spin in Update.
    /// </summary>
    bool done;
    Rigidbody rb;
    //发射出去的雪球旋转
    //出去的雪球变成子物体，并且将发射出来的雪球放在人的脚下(当其碰撞的时候这个子物体会变成实体发射)
    public GameObject NewBall;
    //雪球碰撞时生成爆炸特效
    public GameObject ExplosionBallOnBall;
    //防止雪球叠加时碰撞多次执行
    bool CollisionDone;
    //出去的雪球的方向
    public Vector3 ShotAngle;
    //发射雪球的Parent
    public GameObject Mydad;

    private void Awake()
    {
        //改个名字
        gameObject.name = "Sphere";
        // Awake needs a parent, so the ball must be instantiated under its carrier; Mydad outlives
        // the throw and is used to credit and size hits once parent is null.
        Mydad = transform.parent.gameObject;
    }
    // Start is called before the first frame update
    void Start()
    {
        //附在玩家脚下的逐渐变大的雪球
        if (transform.parent.gameObject.tag == "Target")
        {
            // Both carrier tags get the same tweens. Scale grows 20x over ten seconds, so a ball
            // starting at 0.03 ends at 0.6 and passes the 0.4 throw threshold on the way, while it
            // drifts to local y 2.35 and z 3.46.
            transform.DOScale(transform.localScale * 20, 10f);
            transform.DOLocalMoveY(2.35f, 10);
            transform.DOLocalMoveZ(3.46f, 10);
            rb = GetComponent<Rigidbody>();
        }
        if (transform.parent.gameObject.tag == "Player")
        {
            transform.DOScale(transform.localScale * 20, 10f);
            transform.DOLocalMoveY(2.35f, 10);
            transform.DOLocalMoveZ(3.46f, 10);
            rb = GetComponent<Rigidbody>();
        }
        StartCoroutine("act");

    }

    //延迟被吸在身体的子雪球脚底的小雪球出现碰撞，保证它被发射时不会立马反弹到发射者身上
    IEnumerator act()
    {
        // The collider is enabled only after one real second, unaffected by timeScale.
        yield return new WaitForSecondsRealtime(1f);
        GetComponent<SphereCollider>().enabled = true;
    }

    private void OnCollisionEnter(Collision col)
    {
        // CollisionDone latches on the first handled contact so overlapping contacts in the same
        // pile-up are not handled twice.
        if (CollisionDone == false)
        {
            //碰撞到雪球
            if (col.gameObject.tag == "SnowBall")
            {
                CollisionDone = true;

                //在上下20%的误差范围内可以进行合并
                if (transform.localScale.x <= col.gameObject.transform.localScale.x * 1.2f
                    && transform.localScale.x >= col.gameObject.transform.localScale.x * 0.8f)
                {
                    {

                        Instantiate(ExplosionBallOnBall, transform.position, transform.rotation);
                        //回收小雪球
                        if (transform.parent != null)
                        {
                            //往脚下生成转动的雪球
                            if (transform.parent.gameObject.tag == "Player")
                            {
                                //给玩家生成一个新的小雪球
                                gameObject.transform.parent.gameObject.GetComponent<OurPlayerMovement>().createnewball();
                                Destroy(gameObject);
                            }
                            else if (transform.parent.gameObject.tag == "Target")
                            {
                                gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().createnewball();
                                Destroy(gameObject);
                            }
                        }
                        else
                        {
                            Destroy(gameObject);
                        }

                    }
                }
                else if (transform.localScale.x < col.gameObject.transform.localScale.x * 0.8f)
                {
                    Instantiate(ExplosionBallOnBall, transform.position, transform.rotation);
                    //回收小雪球
                    if (transform.parent != null)
                    {
                        //往脚下生成转动的雪球
                        if (transform.parent.gameObject.tag == "Player")
                        {
                            //给玩家生成一个新的小雪球
                            gameObject.transform.parent.gameObject.GetComponent<OurPlayerMovement>().createnewball();
                            Destroy(gameObject);
                        }
                        else if (transform.parent.gameObject.tag == "Target")
                        {
                            gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().createnewball();
                            Destroy(gameObject);
                        }
                    }
                    else
                    {
                        Destroy(gameObject);
                    }
                }
                else if (transform.localScale.x > col.gameObject.transform.localScale.x * 1.2f)
                {

                    Instantiate(ExplosionBallOnBall, transform.position, transform.rotation);
                    //回收小雪球
                    if (transform.parent != null)
                    {
                        //往脚下生成转动的雪球
                        if (transform.parent.gameObject.tag == "Player")
                        {

                            // Only a carried opposing ball moves its carrier; a free thrown ball
                            // is ignored here.
                            if (col.gameObject.transform.parent != null)
                            {
                                if (col.gameObject.transform.parent.tag == "Target")
                                {
                                    // An AI victim loses its NavMeshAgent so physics can move it,
                                    // is put on hold with walk set, and records this carrier as
                                    // its shooter.
                                    col.gameObject.transform.parent.gameObject.GetComponent<NavMeshAgent>().enabled = false;
                                    col.gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().hold();
                                    col.gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().walk = true;
                                    col.gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().WhoShootedMe = transform.parent.gameObject;

                                }
                                else if (col.gameObject.transform.parent.tag == "Player")
                                {
                                    // A player victim is stopped until it lands on the Arena; from
                                    // a Player carrier no shooter is recorded.
                                    col.gameObject.transform.parent.gameObject.GetComponent<OurPlayerMovement>().StopMoving = true;

                                }
                                // The push is 700 up, then along the carrier's forward by 1200
                                // times both x scales: a ball of 0.6 on a 1.5 carrier pushes 1080.
                                col.gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(0, 700, 0);
                                col.gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(transform.parent.gameObject.transform.forward * 1200 *
                                    transform.localScale.x * transform.parent.gameObject.transform.localScale.x);
                            }
                            //给玩家生成一个新的小雪球
                            gameObject.transform.parent.gameObject.GetComponent<OurPlayerMovement>().createnewball();
                            Destroy(gameObject);
                        }
                        else if (transform.parent.gameObject.tag == "Target")
                        {
                            if (col.gameObject.transform.parent != null)
                            {
                                if (col.gameObject.transform.parent.tag == "Target")
                                {
                                    col.gameObject.transform.parent.gameObject.GetComponent<NavMeshAgent>().enabled = false;
                                    col.gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().hold();
                                    col.gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().walk = true;
                                    col.gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().WhoShootedMe = transform.parent.gameObject;

                                }
                                else if (col.gameObject.transform.parent.tag == "Player")
                                {
                                    col.gameObject.transform.parent.gameObject.GetComponent<OurPlayerMovement>().StopMoving = true;
                                    // Only a Target carrier records itself as the player's
                                    // shooter, which later becomes KGlobal.ByKillName.
                                    col.gameObject.transform.parent.gameObject.GetComponent<OurPlayerMovement>().WhoShootedMe = transform.parent.gameObject;
                                }
                                col.gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(0, 700, 0);
                                col.gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(transform.parent.gameObject.transform.forward * 1200 *
                                    transform.localScale.x * transform.parent.gameObject.transform.localScale.x);
                            }
                            gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().createnewball();
                            Destroy(gameObject);
                        }
                    }
                    else
                    {
                        // A thrown ball has no carrier, so it shoves along ShotAngle and scales by
                        // Mydad twice: ball 0.6 with Mydad 1.5 gives 1200 times 0.6 times 2.25,
                        // which is 1620. Destroy takes effect at frame end, so the push below
                        // still runs.
                        Destroy(gameObject);
                        if (col.gameObject.transform.parent != null)
                        {
                            if (col.gameObject.transform.parent.tag == "Target")
                            {

                                // Same stun as above, but credited to Mydad because the ball has
                                // left its carrier.
                                col.gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().hold();
                                col.gameObject.transform.parent.gameObject.GetComponent<NavMeshAgent>().enabled = false;
                                col.gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().walk = true;
                                col.gameObject.transform.parent.gameObject.GetComponent<AIBehaviour>().WhoShootedMe = Mydad;
                            }
                            else if (col.gameObject.transform.parent.tag == "Player")
                            {
                                col.gameObject.transform.parent.gameObject.GetComponent<OurPlayerMovement>().StopMoving = true;
                            }
                            col.gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(0, 700, 0);
                            col.gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(ShotAngle * 1200 *
                                transform.localScale.x * Mydad.transform.localScale.x * Mydad.transform.localScale.x);
                        }

                        Destroy(gameObject);
                    }

                }

            }
            //碰到玩家 
            else if (col.gameObject.tag == "Target" || col.gameObject.tag == "Player")
            {

                // A direct body hit always bursts, stuns the victim like the ball-on-ball case and
                // credits the carrier, or Mydad once thrown.
                Instantiate(ExplosionBallOnBall, transform.position, transform.rotation);


                CollisionDone = true;
                if (col.gameObject.tag == "Target")
                {
                    col.gameObject.GetComponent<AIBehaviour>().agent.enabled = false;

                    col.gameObject.GetComponent<AIBehaviour>().hold();
                    col.gameObject.GetComponent<AIBehaviour>().walk = true;
                    if (transform.parent != null)
                    {
                        col.gameObject.GetComponent<AIBehaviour>().WhoShootedMe = transform.parent.gameObject;
                    }
                    else
                    {
                        //如果发射出去的雪球小于已经被吸到玩家脚底的雪球就会立马撞到玩家
                        col.gameObject.GetComponent<AIBehaviour>().WhoShootedMe = Mydad;
                    }
                }
                else if (col.gameObject.tag == "Player")
                {
                    col.gameObject.GetComponent<OurPlayerMovement>().StopMoving = true;
                    if (transform.parent != null)
                    {
                        col.gameObject.GetComponent<OurPlayerMovement>().WhoShootedMe = transform.parent.gameObject;
                    }
                    else
                    {
                        col.gameObject.GetComponent<OurPlayerMovement>().WhoShootedMe = Mydad;
                    }

                }
                //碰撞方向应该根据雪球是玩家发射的还是电脑AI发射的来计算
                if (transform.parent == null)
                {
                    //父物体销毁了，只能根据子物体发射出去时的方向计算
                    col.gameObject.GetComponent<Rigidbody>().AddForce(ShotAngle * 200);
                }
                else
                {
                    //前提是子物体窜出去时父物体还没有销毁
                    col.gameObject.GetComponent<Rigidbody>().AddForce(transform.parent.gameObject.transform.forward * 1200 *
                     transform.localScale.x * transform.parent.gameObject.transform.localScale.x);
                }
                // Both cases add 700 up after the sideways push: a thrown ball pushes along
                // ShotAngle by 200, a carried one along its carrier's forward by 1200 times
                // both x scales.
                col.gameObject.GetComponent<Rigidbody>().AddForce(0, 700, 0);
                // A thrown ball is spent; a carried one clears CollisionDone, so every new contact
                // with a body shoves again.
                if (transform.parent == null)
                {
                    Destroy(gameObject);
                }
                else
                {
                    CollisionDone = false;
                }

            }
        }
    }
    // Update is called once per frame
    private void Update()
    {
        // Spins only until the first parentless frame; done is never set back to false.
        if (done == false)
        {
            transform.Rotate(Vector3.right * 100 * Time.deltaTime);
        }

        if (transform.parent == null)
        {
            if (done == false)
            {
                done = true;
            }
        }
        //当前一父物体速度为0时暂停雪球旋转，反之雪球旋转    
        if (Mydad.tag == "Player")
        {
            if (Mydad.GetComponent<Rigidbody>().velocity.magnitude > 1.0f)
            {
                transform.DOPlay();
            }
            else
            {
                transform.DOPause();
            }
        }
        else
        {
            if (Mydad.GetComponent<NavMeshAgent>().velocity.magnitude > 0.5)
            {
                transform.DOPlay();
            }
            else
            {
                transform.DOPause();
            }
        }

        // Balls that fall below -10 are removed.
        if (transform.position.y < -10f)
        {
            Destroy(gameObject);
        }
    }
}
