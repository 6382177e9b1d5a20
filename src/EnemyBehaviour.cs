/*
 * AI opponent that roams the NavMesh, chases a Player or Target that enters its trigger, and grabs
 * anyone it bumps into, then throws them. A grab works as a chain: OnCollisionEnter parents the
 * victim above the carrier's head, PickToWalkPick and FromThrowTowalk release and launch it, and
 * the victim's own later collision with the Arena restores its agent. The Animator integer
 * CurrentStat selects poses, and Update sets walking values only while nothing is held. Falling
 * below y -4 records podium names, credits WhoShootedMe with a scale-up and deactivates this
 * object.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

public class EnemyBehaviour : MonoBehaviour
{
	/// <summary>
	/// Start overwrites this with a random value from 30 to 70. It is the radius for the random
	/// point and also the distance limit for the NavMesh sample.
	/// </summary>
	public float wanderRadius;

	private Vector3 wanderPoint;

	public float wanderSpeed = 4f;

	/// <summary>
	/// While false, Update skips all navigation; a grab sets it false on the carried object.
	/// </summary>
	public bool Walk = true;

	public NavMeshAgent agent;

	/// <summary>
	/// Set while carried, so the next collision with an Arena-tagged object turns the agent and
	/// walking back on.
	/// </summary>
	public bool isjump;

	public Animator MyAnim;

	public bool HaveSomethingInTheHand;

	public bool IsInHand;

	/// <summary>
	/// Holds 1 to 3 and picks walk pose 2, 3 or 4; it is redrawn every 3 to 6 seconds.
	/// </summary>
	private int randomWalking;

	/// <summary>
	/// The last object that picked this one up, credited when this one falls off.
	/// </summary>
	public GameObject WhoShootedMe;

	public GameObject CollectedGameObject;

	public bool isAware;

	public GameObject followThisGameObject;

	private void Start()
	{
		// A child named Chr_v001 with an Animator must exist, or this lookup throws.
		MyAnim = base.transform.Find("Chr_v001").GetComponent<Animator>();
		StartCoroutine("RandomWalkingType");
		// The radius and the agent are both set before RandomWanderPoint runs, because it reads
		// the radius.
		wanderRadius = Random.Range(30f, 70f);
		agent = GetComponent<NavMeshAgent>();
		wanderPoint = RandomWanderPoint();
	}

	public void PickedUpAnimationTrigger()
	{
		StartCoroutine("PickedUpAnim");
	}

	/// <summary>
	/// Pose of the object being carried: CurrentStat 8 for one realtime second, then 9 until
	/// something else changes it.
	/// </summary>
	private IEnumerator PickedUpAnim()
	{
		MyAnim.SetInteger("CurrentStat", 8);
		yield return new WaitForSecondsRealtime(1f);
		MyAnim.SetInteger("CurrentStat", 9);
	}

	/// <summary>
	/// Carrier sequence: after 1 s it switches to carry pose 6 and holds for 3 to 6 s. It then
	/// kills tweens still moving the held object, plays throw pose 7 and releases it.
	/// </summary>
	private IEnumerator PickToWalkPick()
	{
		yield return new WaitForSecondsRealtime(1f);
		MyAnim.SetInteger("CurrentStat", 6);
		yield return new WaitForSecondsRealtime(Random.Range(3f, 6f));
		CollectedGameObject.transform.DOKill();
		MyAnim.SetInteger("CurrentStat", 7);
		StartCoroutine("FromThrowTowalk");
	}

	private IEnumerator FromThrowTowalk()
	{
		// Physics is turned back on and the object is unparented first, and its BoxCollider
		// returns only 0.2 s after launch.
		CollectedGameObject.GetComponent<Rigidbody>().isKinematic = false;
		// A forward force of 250 and an upward force of 350, applied once in the default force
		// mode.
		CollectedGameObject.GetComponent<Rigidbody>().AddForce(base.transform.forward * 250f);
		CollectedGameObject.GetComponent<Rigidbody>().AddForce(0f, 350f, 0f);
		CollectedGameObject.transform.parent = null;
		yield return new WaitForSecondsRealtime(0.2f);
		CollectedGameObject.GetComponent<BoxCollider>().enabled = true;
		yield return new WaitForSecondsRealtime(1f);
		// Only after a further second can this carrier grab again.
		HaveSomethingInTheHand = false;
	}

	/// <summary>
	/// Restarts itself each time, so the walk style keeps changing for the object's whole life.
	/// </summary>
	private IEnumerator RandomWalkingType()
	{
		randomWalking = Random.Range(1, 4);
		yield return new WaitForSecondsRealtime(Random.Range(3f, 6f));
		StartCoroutine("RandomWalkingType");
	}

	/// <summary>
	/// The Arena branch ends a carried object's flight. The Target and Player branches each grab
	/// only when neither side is holding something.
	/// </summary>
	private void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Arena" && isjump)
		{
			agent.enabled = true;
			isjump = false;
			Walk = true;
			IsInHand = false;
		}
		if (col.gameObject.tag == "Target")
		{
			if (!col.gameObject.GetComponent<EnemyBehaviour>().HaveSomethingInTheHand && !HaveSomethingInTheHand)
			{
				col.gameObject.GetComponent<EnemyBehaviour>().Walk = false;
				col.gameObject.GetComponent<EnemyBehaviour>().isjump = true;
				// With the agent off and the body kinematic, the tweens below move it rigidly
				// under this transform; with the collider off it does not collide while held.
				col.gameObject.GetComponent<NavMeshAgent>().enabled = false;
				col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
				col.gameObject.GetComponent<BoxCollider>().enabled = false;
				CollectedGameObject = col.gameObject;
				col.gameObject.transform.parent = base.gameObject.transform;
				col.gameObject.GetComponent<EnemyBehaviour>().WhoShootedMe = base.gameObject;
				HaveSomethingInTheHand = true;
				MyAnim.SetInteger("CurrentStat", 5);
				col.gameObject.GetComponent<EnemyBehaviour>().IsInHand = true;
				col.gameObject.GetComponent<EnemyBehaviour>().PickedUpAnimationTrigger();
				StartCoroutine("PickToWalkPick");
				// Moves to a local offset above the carrier over 0.8 s and turns 180 degrees about
				// Y over 0.5 s.
				col.gameObject.transform.DOLocalMove(new Vector3(0.015f, 2.2f, 0f), 0.8f);
				col.gameObject.transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.5f);
			}
		}
		else if (col.gameObject.tag == "Player" && !col.gameObject.GetComponent<PDPlayerMovement>().HaveSomethingInTheHand && !HaveSomethingInTheHand)
		{
			// Same grab as the Target branch, but it reads and writes the player's
			// PDPlayerMovement flags.
			col.gameObject.GetComponent<PDPlayerMovement>().Walk = false;
			col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			col.gameObject.GetComponent<BoxCollider>().enabled = false;
			col.gameObject.transform.parent = base.gameObject.transform;
			HaveSomethingInTheHand = true;
			CollectedGameObject = col.gameObject;
			MyAnim.SetInteger("CurrentStat", 5);
			col.gameObject.GetComponent<PDPlayerMovement>().PickedUpAnimationTrigger();
			StartCoroutine("PickToWalkPick");
			col.gameObject.transform.DOLocalMove(new Vector3(0.015f, 2.2f, 0f), 0.8f);
			col.gameObject.transform.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.5f);
		}
	}

	private void OnTriggerEnter(Collider Col)
	{
		// Any Player or Target entering a trigger becomes the chase target and starts a new
		// awareness timer.
		if (Col.gameObject.tag == "Target" || Col.gameObject.tag == "Player")
		{
			followThisGameObject = Col.gameObject;
			OnAware();
		}
	}

	public void hold()
	{
		StartCoroutine("holdfor");
	}

	/// <summary>
	/// Sets isjump only after 0.2 realtime seconds, so an Arena collision inside that window does
	/// not restore walking.
	/// </summary>
	private IEnumerator holdfor()
	{
		yield return new WaitForSecondsRealtime(0.2f);
		isjump = true;
	}

	public void Update()
	{
		if (Walk)
		{
			if (isAware)
			{
				// A chase target that has been deactivated, for example after falling off, ends
				// the chase at once.
				if (followThisGameObject.activeInHierarchy)
				{
					agent.SetDestination(followThisGameObject.transform.position);
				}
				else
				{
					isAware = false;
				}
			}
			else
			{
				Wander();
				agent.speed = wanderSpeed;
				// Speed under 0.5 counts as stuck, so a fresh point is chosen.
				if (agent.velocity.magnitude < 0.5f)
				{
					wanderPoint = RandomWanderPoint();
				}
			}
		}
		// Dropping below y -4 counts as elimination.
		if (base.transform.position.y < -4f)
		{
			// Podium order comes from the kill count. With PlayersAmount 10, the opponent falling
			// at KillsNumber 8 is stored third and the one at 9 is stored second. The count is
			// raised afterwards.
			if (PDGlobal.KillsNumber == Camera.main.GetComponent<WCameraFollow>().PlayersAmount - 2)
			{
				PlayerPrefs.SetString("thirdplace", base.transform.Find("NameHandler").GetComponent<GetThisName>().ThisName);
				Debug.Log(PlayerPrefs.GetString("thirdplace"));
				PlayerPrefs.SetString("ThirdPlaceAvatar", base.transform.Find("Chr_v001").gameObject.GetComponent<Animator>().avatar.name);
				Debug.Log(PlayerPrefs.GetString("ThirdPlaceAvatar"));
			}
			else if (PDGlobal.KillsNumber == Camera.main.GetComponent<WCameraFollow>().PlayersAmount - 1)
			{
				PlayerPrefs.SetString("secondplace", base.transform.Find("NameHandler").GetComponent<GetThisName>().ThisName);
				Debug.Log(PlayerPrefs.GetString("secondplace"));
				PlayerPrefs.SetString("SecondPlaceAvatar", base.transform.Find("Chr_v001").gameObject.GetComponent<Animator>().avatar.name);
			}
			PDGlobal.KillsNumber++;
			// WhoShootedMe comes from an earlier grab. A Target thrower grows; any other thrower
			// is treated as the player, which grows and also gains a level.
			if (WhoShootedMe.tag == "Target")
			{
				WhoShootedMe.GetComponent<EnemyBehaviour>().Scale();
			}
			else
			{
				WhoShootedMe.GetComponent<PDPlayerMovement>().Scale();
				PlayerPrefs.SetInt("OurLevel", PlayerPrefs.GetInt("OurLevel", 1) + 1);
			}
			// It is deactivated rather than destroyed, so chasers see the change through
			// activeInHierarchy.
			base.gameObject.SetActive(false);
		}
		if (!HaveSomethingInTheHand && !IsInHand)
		{
			// A speed of exactly 0.2 matches neither branch and leaves the previous pose in place.
			if (agent.velocity.magnitude < 0.2f)
			{
				MyAnim.SetInteger("CurrentStat", 1);
			}
			else if (agent.velocity.magnitude > 0.2f)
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
	}

	public void Scale()
	{
		// Tweens to a uniform scale of 1.1 times the current x scale over 0.4 s, for example from
		// 1.0 to 1.1.
		base.transform.DOScale(base.transform.localScale.x * 1.1f, 0.4f);
	}

	private IEnumerator StopAwaring()
	{
		// Awareness lasts 4 to 8 realtime seconds. Repeated triggers start extra timers, and the
		// first one to finish clears it.
		yield return new WaitForSecondsRealtime(Random.Range(4f, 8f));
		isAware = false;
	}

	public void OnAware()
	{
		StartCoroutine("StopAwaring");
		isAware = true;
	}

	public void Wander()
	{
		// Within 3 units of the target point it picks a new point instead of moving.
		if (Vector3.Distance(base.transform.position, wanderPoint) < 3f)
		{
			wanderPoint = RandomWanderPoint();
		}
		else
		{
			agent.SetDestination(wanderPoint);
		}
	}

	public Vector3 RandomWanderPoint()
	{
		// Samples the NavMesh near a random point inside a sphere of wanderRadius around this
		// object. It returns the hit's x and z with this object's current height.
		Vector3 origin = Random.insideUnitSphere * wanderRadius + base.transform.position;
		NavMesh.SamplePosition(origin, out var hit, wanderRadius, NavMesh.AllAreas);
		return new Vector3(hit.position.x, base.transform.position.y, hit.position.z);
	}
}
