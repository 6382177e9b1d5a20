/*
 * Steers by dragging on the ground layer: the direction from the press point to the current point
 * sets the heading, and the object moves forward at 5 units per second.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LPlayerMovement : MonoBehaviour 
{
    Vector3 startPos = Vector3.zero;
    bool isGoingRight;
    bool isGoingLeft;
    Vector3 lastMP;
    Vector3 diff;
    float lastAngle;


    public LayerMask myLayer;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit vHit;

            // If the ray misses, startPos keeps its previous value.
            if (Physics.Raycast(ray, out vHit, 500, myLayer))
            {
                startPos = vHit.point;
                startPos.y = 0;
            }
            diff = transform.position - startPos;
            lastAngle = transform.eulerAngles.y;
            lastMP = startPos;

            Vector3 lookTarget = transform.position + (transform.position - startPos);
            transform.LookAt(startPos);
            // lastAngle becomes the old yaw minus the yaw toward the press point. Adding it back
            // restores the original heading, so pressing alone never turns the object.
            lastAngle = lastAngle - transform.eulerAngles.y;
            transform.eulerAngles = new Vector3(0,transform.eulerAngles.y + lastAngle, 0);
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit vHit;
                Vector3 currentMp;
                if (Physics.Raycast(ray, out vHit, 500f, myLayer))
                {
                    currentMp = vHit.point;
                    currentMp.y = 0;
    
                    Vector3 lookTarget = transform.position;
                    // The drag direction is offset by the same lastAngle, so the heading turns
                    // relative to the heading held at press time.
                    lookTarget += (currentMp - startPos).normalized *20;
                    if (lastMP != currentMp)
                    { 
                        transform.LookAt(lookTarget);
                        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + lastAngle, 0);

                    }
                    lastMP = currentMp;
                }
            }
            // Moves every frame except the one where the press is detected.
            transform.Translate(Vector3.forward * 5 * Time.deltaTime, Space.Self);
        }
    }
}
