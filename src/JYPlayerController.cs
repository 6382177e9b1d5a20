using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JYPlayerController : MonoBehaviour {

	private HingeJoint2D UpperLegJoint;
	private HingeJoint2D LowerLegJoint;
	public bool InContact;

    // Use this for initialization
    void Start () {
		UpperLegJoint = transform.GetChild (1).GetComponent <HingeJoint2D> ();
		LowerLegJoint = transform.GetChild (2).GetComponent <HingeJoint2D> ();
        transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().UpBody[PlayerPrefs.GetInt("CurrentPlayerOne",1) - 1];
        transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().UpLeg[PlayerPrefs.GetInt("CurrentPlayerOne",1) - 1];
        transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<CharacaterSelection>().DownLeg[PlayerPrefs.GetInt("CurrentPlayerOne",1) - 1];
        //add collider to foot
        transform.GetChild(2).gameObject.AddComponent<PolygonCollider2D>();
	}

	IEnumerator Jump()
	{
		//Set the speed for kicking
		JointMotor2D motorUpper = UpperLegJoint.motor;
		motorUpper.motorSpeed = -100f;
		UpperLegJoint.motor=motorUpper;

		JointMotor2D motorlower = LowerLegJoint.motor;
		motorlower.motorSpeed = -100f;
		LowerLegJoint.motor=motorlower;

		//Set the angle for kicking hip
		JointAngleLimits2D JointLimitUpperLeg=UpperLegJoint.limits;
		JointLimitUpperLeg.max = -40f;
		JointLimitUpperLeg.min = -40f;
		UpperLegJoint.limits=JointLimitUpperLeg;

		//Set the angle for kicking knee
		JointAngleLimits2D JointLimitLowerLeg = LowerLegJoint.limits;
		JointLimitLowerLeg.max = 120f;
		JointLimitLowerLeg.min = 120f;
		LowerLegJoint.limits=JointLimitLowerLeg;

		//If contact the stick add force
		if (InContact)
		{
			transform.GetChild (2).GetComponent <Rigidbody2D>().AddForce(new Vector2(-600,2000), ForceMode2D.Force);
		}

		//Kick for 0.3 seconds
		yield return new WaitForSecondsRealtime(0.3f);

		//Reset the motor speed
		motorUpper.motorSpeed = -5f;
		UpperLegJoint.motor = motorUpper;
		motorlower.motorSpeed = -5f;
		LowerLegJoint.motor = motorlower;

        //Reset the motor angle
		JointLimitUpperLeg.max = 0f;
		JointLimitUpperLeg.min = 0f;
		UpperLegJoint.limits = JointLimitUpperLeg;

		JointLimitLowerLeg.max = 0f;
		JointLimitLowerLeg.min = 0f;
		LowerLegJoint.limits = JointLimitLowerLeg;
	}

	public void Push()
	{
        if(Global.GameStart)
        {
            StartCoroutine("Jump");//call in the ui key
        }
    }
}
