/*
 * Moves a bot over the NavMesh. It walks to random points within a radius drawn between 30 and 70,
 * and picks a new point when it arrives or slows down. While walk is true it does not wander. A
 * landing on the arena after hold re-enables the agent and clears walk. When the bot falls below y
 * -4 it adds a kill, grows the object in WhoShootedMe, raises that object's killnumber if it is a
 * bot, and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.AI;

public class AIBehaviour : MonoBehaviour
{
    public int killnumber;
    public float wanderSpeed=4, chaseSpeed=7, wanderRadius;
    public float fov=120f, viewDistance=10f;
    public bool walk = true;
    Vector3 wanderPoint;
    public NavMeshAgent agent;

    public bool trackingAnotherPlayer;
    public Vector3 trackedPoint;int StoredMINIBOTCOLLECTED;
     public GameObject newball;
    void Start()
    {
        wanderRadius = Random.RandomRange(30f, 70f);
        agent = GetComponent<NavMeshAgent>();
        wanderPoint = RandomWanderPoint();
       
    }

    public Transform trackedGameObject;
    public bool isjump;

    /// <summary>
    /// An Arena contact counts as a landing only after hold has set isjump. It turns the agent back
    /// on and clears walk, so Update starts wandering.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag== "Arena"&& isjump)
        {
            agent.enabled = true;
            isjump = false;
            walk = false;
        }
    }
    public void hold()
    {
        StartCoroutine("holdfor");
    }

    /// <summary>
    /// The 0.2 s real-time delay keeps a contact just after hold from counting as the landing.
    /// </summary>
    IEnumerator holdfor()
    {
        yield return new WaitForSecondsRealtime(0.2f);
        isjump = true;
    }

    public void Update()
    {
        
            if (!walk)
            {
                Wander();
                agent.speed = wanderSpeed;
                // Moving slower than 0.5 units per second counts as stuck and gets a new target
                // point.
                if (agent.velocity.magnitude < 0.5f)
                {
                    wanderPoint = RandomWanderPoint();
                }

            }


        // WhoShootedMe must be set before the bot falls. Its tag decides whether the AIBehaviour
        // or the OurPlayerMovement version of Scale runs.
        if (transform.position.y<-4)
        {
            KGlobal.KillsNumber++;
            if (WhoShootedMe.tag == "Target")
            {
                WhoShootedMe.GetComponent<AIBehaviour>().Scale();
                WhoShootedMe.GetComponent<AIBehaviour>().killnumber++;
            }
            else
            {
                WhoShootedMe.GetComponent<OurPlayerMovement>().Scale();
            }
            

            gameObject.SetActive(false);
        }
      
    }

  public  GameObject WhoShootedMe;
    /// <summary>
    /// KGlobal.addnum1 is one static counter shared by all bots, so only the first three growths
    /// overall are 1.5x and later ones are 1.1x. For a single bot growing alone, scale goes 1, 1.5,
    /// 2.25, 3.375, then 3.7125. The base is localScale.x at call time, so a tween still running
    /// gives a smaller base.
    /// </summary>
    public void Scale()
    {
        KGlobal.addnum1++;
        if (KGlobal.addnum1<=3)
        {
            transform.DOScale(transform.localScale.x * 1.5f, 0.4f);
        }
        else
        {
            transform.DOScale(transform.localScale.x * 1.1f, 0.4f);
        }
    }

    public void createnewball()
    {
        // Spawned as a child, so the new ball moves and scales with this bot.
        Instantiate(newball,transform);
    }

    public void Wander()
    {
        if (Vector3.Distance(transform.position, wanderPoint) < 3)
        {
            wanderPoint = RandomWanderPoint();
        }
        else
        {
            agent.SetDestination(wanderPoint);
        }
    }
    private void OnDestroy()
    {

    }

    /// <summary>
    /// Takes a random point inside a sphere of wanderRadius around the bot and snaps it to the
    /// nearest NavMesh spot within the same radius, on any area (NavMesh.AllAreas). It keeps the bot's own
    /// height.
    /// </summary>
    public Vector3 RandomWanderPoint()
    {
        Vector3 randomPoint = (Random.insideUnitSphere * wanderRadius)+transform.position;
        NavMeshHit navHit;
        NavMesh.SamplePosition(randomPoint, out navHit, wanderRadius, NavMesh.AllAreas);
        
        return new Vector3(navHit.position.x, transform.position.y, navHit.position.z);
    }

   
}
