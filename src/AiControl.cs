/*
 * Steers an AI body whose first child carries both a NavMeshAgent and a Rigidbody. The agent only
 * plans paths, and FixedUpdate moves the Rigidbody along the agent's velocity, then syncs the
 * agent back. Update is a state machine driven by tracking, BackToBase and nailPurchased: wander
 * while scanning for "Tail" colliders, chase Target, and after three picks head for a base chosen
 * by active scene name. Move drags each BodyParts entry toward the one before it, so the list
 * order defines the chain.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AiControl : MonoBehaviour
{
    public float SpeedOfBigCube;
    public int beginsize ;

    public GameObject ChildPrefabs;
    public List<Transform> BodyParts = new List<Transform>();
    /// <summary>
    /// Divisor in Move's follow rate, so smaller values make parts catch up faster; zero must be
    /// avoided.
    /// </summary>
    public float minDistance = 0.25f;
    float dis;
    public float speed = 1;
    public float rotationspeed = 50;

    Transform CurBodyPart,PrevBodyPart;
    public bool BackToBase = false;
    public float wanderSpeed = 20.0f;
    public float RotationSpeed;
    public float wanderRadius;

    Vector3 wanderPoint;
    private NavMeshAgent agent;
    private Rigidbody rb;
    public bool tracking = false;
    public Vector3 trackedPoint;
    /// <summary>
    /// Counts targets picked by SearchTail; at 3, GoToNail switches to returning, and only the TEAM
    /// return resets it.
    /// </summary>
    public int nailPurchased  = 0;
    public GameObject Target;
    public int enemyCounter = 0;
    public GameObject TeamBase;

    private void Start()
    {
        // The agent is assigned before RandomWanderPoint runs, because that method reads the
        // agent's position.
        this.agent = this.transform.GetChild(0).GetComponent<NavMeshAgent>();
        this.rb = transform.GetChild(0).GetComponent<Rigidbody>();
        this.wanderPoint = RandomWanderPoint();
        // With automatic position and rotation off, the transform is moved only by the Rigidbody
        // in FixedUpdate.
        agent.updatePosition = false;
        agent.updateRotation = false;
    }

    void FixedUpdate()
    {

        // Move uses Time.deltaTime, which Unity sets to the fixed step inside FixedUpdate.
        Move();



        // Advances one physics step of agent velocity, e.g. velocity 20 at 0.02 s moves 0.4 units.
        rb.MovePosition(agent.gameObject.transform.position + agent.velocity * Time.fixedDeltaTime);


        // Feeding the physics result back keeps the agent's internal position from drifting off
        // the body.
        agent.nextPosition = rb.position;
    }

    void Update()
    {

        if (IXMEDEXGlobal.gameStart)
        {
            if (BackToBase == false)
            {
                if (tracking)
                {

                    GoToNail();
                

                }

                else
                {
                    Wander();
                    agent.speed = wanderSpeed;

                    SearchTail();
                }

                // Below 1 unit/s the agent counts as stuck and gets a new wander point, even while
                // tracking.
                if (agent.velocity.magnitude < 1)
                {
                    wanderPoint = RandomWanderPoint();
                }
            }

            else if (BackToBase == true)
            {
                BackTheBase();
            }
        }

     

       

    }




    void BackTheBase()
    {
        agent.speed = wanderSpeed;
        // Resyncs the agent to its transform before repathing, as GoToNail does before each
        // SetDestination.
        agent.nextPosition = agent.gameObject.transform.position;

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SampleScene")
        {
            // In SampleScene the base is the second child, and BackToBase is not cleared in this
            // branch.
            agent.SetDestination(transform.GetChild(1).gameObject.transform.position);
        }

        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TEAM")
        {
            agent.SetDestination(TeamBase.transform.position);

            float distance = Vector3.Distance(agent.gameObject.transform.position, TeamBase.transform.position);

            // Within 2 units of TeamBase the return ends and the count restarts at 0.
            if (distance < 2)
            {
                BackToBase = false;
                nailPurchased = 0;

            }

        }





    }

    public void SearchTail()
    {
        // Scans a 20-unit sphere around the first child.
        var nearbyColliders = Physics.OverlapSphere(transform.GetChild(0).transform.position, 20);

        for (var i = 0; i < nearbyColliders.Length; i++)
        {


            // After a target is set the remaining colliders are skipped, so the first qualifying
            // tail in the array wins.
            if (tracking == false)
            {
                if (nearbyColliders[i].transform.tag == "Tail")
                {

                    if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SampleScene")
                    {


                        if(nearbyColliders[i].transform.parent == null)
                        { 


                            Target = nearbyColliders[i].gameObject;

                            tracking = true;

                            nailPurchased++;
                        }
                      
                        else if (nearbyColliders[i].transform.parent.gameObject != gameObject) 
                        {


                            // Reached for tails parented to another object; tails parented to this
                            // object are its own and are skipped.
                            Target = nearbyColliders[i].gameObject;

                            tracking = true;

                            nailPurchased++;
                        }

                    }

                    else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TEAM")
                    {


                        // In TEAM only unparented tails qualify.
                        if (nearbyColliders[i].transform.parent == null)
                        {


                            Target = nearbyColliders[i].gameObject;

                            tracking = true;

                            nailPurchased++;
                        }





                    }



                }
            }
        }
    }

    void GoToNail()
    {


        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SampleScene")
        {
            agent.speed = wanderSpeed ;

            if (Target != null)
            {
                agent.nextPosition = agent.gameObject.transform.position;

                agent.SetDestination(Target.transform.position);

                // The chase ends once the target is parented to this object, or when it no longer
                // exists (the else branch).
                if (Target.transform.parent != null)
                {
                    if (Target.transform.parent.gameObject == gameObject)
                    {
                        tracking = false;

                        if (nailPurchased >= 3)
                        {
                            BackToBase = true;


                        }

                    }



                }

            }

            else
            {
                tracking = false;

                if (nailPurchased >= 3)
                {
                    BackToBase = true;


                }

            }
        }

        else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "TEAM")
        {
            agent.speed = wanderSpeed;

            if (Target != null)
            {
                agent.nextPosition = agent.gameObject.transform.position;

                agent.SetDestination(Target.transform.position);


                // In TEAM a parent of any kind ends the chase.
                if (Target.transform.parent != null)
                    {


                   
                        tracking = false;

                        if (nailPurchased >= 3)
                        {
                            BackToBase = true;


                        }

                    



                }

            }

            else
            {
                tracking = false;

                if (nailPurchased >= 3)
                {
                    BackToBase = true;


                }

            }
        }
    }

    public void Wander()
    {

        // Within 3 units the point counts as reached; the new point's SetDestination happens on
        // the next call.
        if (Vector3.Distance(agent.gameObject.transform.position, wanderPoint) < 3.0f)
        {
            this.wanderPoint = RandomWanderPoint();

        }

        else
        {
            agent.SetDestination(wanderPoint);
        }


    
    }

    void OnCollisionEnter(Collision col)
    {
        this.wanderPoint = RandomWanderPoint();

      
    }

    public Vector3 RandomWanderPoint()
    {
        // E.g. wanderRadius 10 gives a point up to 10 units away, snapped to the nearest NavMesh
        // point within 10 units.
        Vector3 randomPoint = (Random.insideUnitSphere * wanderRadius) + agent.gameObject.transform.position;

        NavMeshHit navHit;

        NavMesh.SamplePosition(randomPoint, out navHit, wanderRadius, NavMesh.AllAreas);

        // Height comes from this object's transform, not from the NavMesh hit.
        return new Vector3(navHit.position.x, transform.position.y, navHit.position.z);
    }

    public void Move()
    {
        float curSpeed = speed;

        // Starts at 1 because BodyParts[0] leads; each part chases the one before it.
        for (int i = 1; i < BodyParts.Count; i++)
        {
            CurBodyPart = BodyParts[i];
            PrevBodyPart = BodyParts[i - 1];

            dis = Vector3.Distance(PrevBodyPart.position, CurBodyPart.position);

            Vector3 newpos = PrevBodyPart.position;
            newpos.y = BodyParts[0].position.y;

            // Rate grows with the gap: step 0.02, gap 0.5, minDistance 0.25, speed 1 gives 0.04;
            // the cap keeps each step at most half the gap.
            float T = Time.deltaTime * dis / minDistance * curSpeed;

            if (T > 0.5f)
            {
                T = 0.5f;
            }

            CurBodyPart.position = Vector3.Slerp(CurBodyPart.position, newpos, T);
        }
    }

    public void AddBodyPart(Transform newpart)
    {
        // New parts trail the current last part.
        BodyParts.Add(newpart);
    }

}
