/*
 * Moves the first child's Rigidbody from the joystick and drags a chain of body segments behind
 * it. Each FixedUpdate sets the velocity, picks the follow speed from the mouse button and then
 * calls Move. AddBodyPart appends to the tail, and BodyParts[0] leads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour {
	public Joystick joystick;

    private Rigidbody rb;
    public float SpeedOfBigCube;

    private Vector3 VelocityExpectY;

    public GameObject TeamBase;
    
    public List<Transform> BodyParts = new List<Transform>();
	public float minDistance = 0.25f;
	public float speed = 1;
    public float rotationspeed = 50f;
    public float IdleFollowSpeed;
    public float MoveFollowSpeed;
	public int beginsize;

    public GameObject ChildPrefabs;
    
	float dis;
	Transform CurBodyPart;
	Transform PrevBodyPart;

    public int allianceCounter = 0;

    // Start is called before the first frame update
    void Start()
    {
		joystick = FindObjectOfType<Joystick>();
        rb = transform.GetChild(0).GetComponent<Rigidbody>();
    }

    public void startParticleForAmoment()
    {
        StartCoroutine("sfm");
    }

    IEnumerator sfm()
    {
        transform.GetChild(0).transform
            .GetChild(0).transform
            .GetChild(1).GetComponent<ParticleSystem>().Play();
        yield return new WaitForSecondsRealtime(3f);
        transform.GetChild(0).transform
            .GetChild(0).transform.GetChild(1).GetComponent<ParticleSystem>().Stop();
    }

    void FixedUpdate()
    {
		// Velocity is set while either axis is nonzero; otherwise all velocity, including
		// vertical, and all spin are zeroed.
		if(joystick.Horizontal != 0 || joystick.Vertical != 0)
		{
			rb.velocity = new Vector3(joystick.Horizontal * SpeedOfBigCube, rb.velocity.y, joystick.Vertical * SpeedOfBigCube);
		}else{
			rb.velocity = Vector3.zero;
			rb.angularVelocity = Vector3.zero;
		}

        // A held button selects MoveFollowSpeed and a free one IdleFollowSpeed.
        if (Input.GetMouseButton(0))
            speed = MoveFollowSpeed;
        else
            speed = IdleFollowSpeed;

        Move();
    }

    public void AddBodyPart(Transform newpart)
	{
		BodyParts.Add(newpart);
    }

    public void Move()
    {
        float curSpeed = speed;
        // Walks from head to tail, so each segment chases a predecessor that has already moved
        // this step; every segment's y is pinned to BodyParts[0].
        for (int i = 1; i < BodyParts.Count; i++)
		{
			CurBodyPart = BodyParts[i];
			PrevBodyPart = BodyParts[i-1];
		
			dis = Vector3.Distance(PrevBodyPart.position, CurBodyPart.position);
			Vector3 newpos = PrevBodyPart.position;
			newpos.y = BodyParts[0].position.y;
			
			// The fraction grows with the gap: with deltaTime 0.02, dis 0.5, minDistance 0.25 and
			// speed 5, t = 0.02 × 2 × 5 = 0.2. Capping it at 0.5 limits each step to half the gap.
			float t = Time.deltaTime * dis / minDistance * curSpeed;
			
			if(t > 0.5f)
				t = 0.5f;
			
			CurBodyPart.position = Vector3.Slerp(CurBodyPart.position, newpos, t);
		}
    }
}
