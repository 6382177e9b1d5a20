/*
 * Drives a NavMesh agent that wanders to random reachable points. When its trigger touches a toy,
 * the agent heads to where that toy was. It does nothing while MNGlobal.gameStart is false, and
 * ChildBehaviourAi calls Grow and Small as toys are gained or lost.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

public class MNAiControl : MonoBehaviour

{
    public float RotationSpeed;

    public float wanderRadius;
    Vector3 wanderPoint;
    NavMeshAgent agent;

    public bool tracking;
    public Vector3 trackedPoint;
    public float wanderSpeed = 20f;

    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        wanderPoint = RandomWanderPoint();
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Toy" && tracking == false)
        {
            tracking = true;
            // Only the toy's position at first contact is stored. Later toys are ignored until
            // tracking is cleared.
            trackedPoint = collider.gameObject.transform.position;
        }
    }

    // Update is called once per frame

    public void Update()
    {
        if (MNGlobal.gameStart) {
            if (tracking) {
                agent.SetDestination(trackedPoint);

            } else {
                Wander();
                agent.speed = wanderSpeed;
            }

            // Near-zero speed clears tracking and picks a new wander point. This both ends a chase
            // on arrival and frees a stuck agent.
            if (agent.velocity.magnitude < 1f) {
                tracking = false;
                wanderPoint = RandomWanderPoint();
            }
        }
    }

    public void Wander() {
        if (Vector3.Distance(transform.position, wanderPoint) < 3) {
            wanderPoint = RandomWanderPoint();
        } else {
            agent.SetDestination(wanderPoint);
        }

    }

    private void OnCollisionEnter(Collision col)
    {
        wanderPoint = RandomWanderPoint();
    }

    public Vector3 RandomWanderPoint()
    {
        Vector3 randomPoint = (Random.insideUnitSphere * wanderRadius) + transform.position;
        NavMeshHit navHit;
        // Snaps the random point to the nearest NavMesh position within wanderRadius on any area,
        // and the agent keeps its own height.
        NavMesh.SamplePosition(randomPoint, out navHit, wanderRadius, NavMesh.AllAreas);
        return new Vector3(navHit.position.x, transform.position.y, navHit.position.z);
    }

    public void Grow() {
        transform.DOScale(transform.localScale.x * 1.02f, 0.2f);
    }

    public void Small()
    {
        // 0.98039216 is 1/1.02, so Grow followed by Small takes a scale of 1 to 1.02 and back to
        // 1.
        transform.DOScale(transform.localScale.x * 0.98039216f, 0.2f);
    }
}
