/*
 * Steers a rival on the NavMesh: it wanders to random points within its radius and, on touching a
 * MiniBot trigger while idle, heads for where that bot stood. Tracking ends when the rival's
 * NextSlot rises or when it nearly stops.
 */
using UnityEngine;

public class FSAiBehaviour : MonoBehaviour {
	public float wanderRadius;
	Vector3 wanderPoint;
	UnityEngine.AI.NavMeshAgent agent;
    public float wanderSpeed = 4f;
    public float chaseSpeed = 7f;
    public float fov = 120f;
    public float viewDistance = 10f;
	public bool tracking;
	public Vector3 trackedPoint;

	private int StoredMINIBOTCOLLECTED;
	// Use this for initialization
	void Start () {
		// Each rival gets its own radius from 30 to 70, used both to pick points and as the
		// NavMesh search range.
		wanderRadius = Random.Range (30f, 70f);
		StoredMINIBOTCOLLECTED = GetComponent <ControlScript> ().NextSlot;
		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		wanderPoint = RandomWanderPoint();
	}

	// Update is called once per frame
	public void Update () {
		if (FSGlobal.gamestart) {
			if (tracking) {
				agent.SetDestination (trackedPoint);
			} else {
				Wander ();
				agent.speed = wanderSpeed;
			}

			// A higher NextSlot means the rival just collected a follower, so it drops the chase
			// and resumes wandering.
			if (GetComponent <ControlScript> ().NextSlot > StoredMINIBOTCOLLECTED) {
				StoredMINIBOTCOLLECTED = GetComponent <ControlScript> ().NextSlot;
				tracking = false;
			}
				
			// Under 1 unit per second counts as stuck or arrived and a new point is chosen; this
			// also fires at spawn, before the agent gains speed.
			if (agent.velocity.magnitude < 1f) {
				tracking = false;
				wanderPoint = RandomWanderPoint ();
			}
		}
	}
		
	public void Wander() 
	{
		if (Vector3.Distance(transform.position, wanderPoint) < 3f) wanderPoint = RandomWanderPoint();
		else agent.SetDestination(wanderPoint);
	}

	void OnCollisionEnter(Collision col){
		wanderPoint = RandomWanderPoint();
	}

	void OnTriggerEnter( Collider collider){
		if (collider.gameObject.tag == "MiniBot" && !tracking) {
            tracking = true;
			// The position is copied once, so the rival heads for that spot even if the bot moves.
			trackedPoint = collider.gameObject.transform.position;
		}
	}

	public Vector3 RandomWanderPoint() {
		Vector3 randomPoint = (Random.insideUnitSphere * wanderRadius) + transform.position;
		UnityEngine.AI.NavMeshHit navHit;
		UnityEngine.AI.NavMesh.SamplePosition(randomPoint, out navHit, wanderRadius, UnityEngine.AI.NavMesh.AllAreas);
		return new Vector3(navHit.position.x, transform.position.y, navHit.position.z);
	}
}
