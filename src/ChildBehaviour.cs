/*
 * Keeps the collected toys, which are child objects of this transform, spaced evenly on a circle
 * around the player and spins the ring every frame. Touching a loose toy adopts it, widens the
 * circle and grows the parent's PlayerControl. Touching anything else drops the newest toy, or,
 * once none are left, can end the game against a rival holding more. Every change recomputes each
 * child's angle from the current child count, so spacing stays even; pressing the pointer enlarges
 * the camera view and setting releasing shrinks the ring to half radius.
 */
using UnityEngine;
using DG.Tweening;

public class ChildBehaviour : MonoBehaviour {

	int numberOfObjects = 10;
	/// <summary>
	/// Ring radius, also used as the trigger radius; it grows 0.05 per adopted toy and shrinks 0.05
	/// per dropped one.
	/// </summary>
	public float radius = 4f;
    int i;

    public GameObject Circle;
    /// <summary>
    /// Degrees per frame, copied from the parent's PlayerControl at start and applied in Update.
    /// </summary>
    float rotationSpeed;
    public GameObject PsKill;
    Sprite MySp;

    void Start()
    {
        // CurrentChar defaults to 1 and is 1-based: a value of 3 checks key UnLock2 and uses
        // sprite index 2; without that unlock flag, sprite 0 is used.
        if (PlayerPrefs.GetInt("UnLock" + (PlayerPrefs.GetInt("CurrentChar", 1)-1)) == 1)
        {
            MySp = Camera.main.GetComponent<MNGlobal>().OurCharacterSprites[PlayerPrefs.GetInt("CurrentChar", 1)-1];
        }
        else
        {
            MySp = Camera.main.GetComponent<MNGlobal>().OurCharacterSprites[0];
        }
        rotationSpeed = transform.parent.GetComponent<PlayerControl>().RotationSpeed;
        for (int i = 0; i <= transform.childCount - 1; i++)
        {
            // The angle is i times 2π divided by the count: with 4 children and radius 4, the toys
            // go to (4,0,0), (0,0,4), (-4,0,0) and (0,0,-4).
            float angle = i * Mathf.PI * 2f / transform.childCount;
            Vector3 newPos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius;
            // Killing any running tween first keeps an earlier move from fighting the new one.
            transform.GetChild(i).transform.DOKill();
            transform.GetChild(i).transform.DOLocalMove(newPos, 0.2f);
            transform.GetChild(i).GetComponent<RotateAroundParent>().look();
            transform.GetChild(i).transform.LookAt(transform);
            transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = MySp;
        }
        // The trigger matches the ring, so contacts happen at the toys' circle.
        GetComponent<SphereCollider>().radius = radius;
    }

    void OnTriggerStay(Collider Col)
    {
        if (Col.gameObject.tag == "Toy")
        {
            // Only parentless toys are taken, so toys already held by this ring or another are
            // never stolen here.
            if (Col.gameObject.transform.parent == null)
            {
                Camera.main.GetComponent<MNGlobal>().RankRefresh();
                radius = radius + 0.05f;
                GetComponent<SphereCollider>().radius = radius;
                transform.parent.gameObject.GetComponent<PlayerControl>().Grow();
                // With its collider off and physics kinematic, the adopted toy stops triggering
                // contacts and stays where the ring places it.
                Col.gameObject.GetComponent<SphereCollider>().enabled = false;
                Col.gameObject.transform.parent = transform;
                Col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                Col.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = MySp;
                for (int i = 0; i <= transform.childCount - 1; i++)
                {
                    float angle = i * Mathf.PI * 2f / transform.childCount;
                    Vector3 newPos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius;
                    transform.GetChild(i).transform.DOKill();
                    transform.GetChild(i).transform.DOLocalMove(newPos, 0.2f);
                    transform.GetChild(i).GetComponent<RotateAroundParent>().look();
                    transform.GetChild(i).transform.LookAt(transform);
                }
            }
        }
        else
        {
            // OnTriggerStay runs on every physics step while the overlap lasts, so a lasting
            // contact keeps dropping one toy per step.
            if (transform.childCount != 0)
            {
                transform.parent.gameObject.GetComponent<PlayerControl>().Small();
                radius = radius - 0.05f;
                GetComponent<SphereCollider>().radius = radius;
                // The last child is dropped and pushed away through RotateAroundParent.Force, with
                // physics turned back on.
                GameObject Toy = transform.GetChild(transform.childCount - 1).gameObject;
                Toy.transform.parent = null;
                Toy.GetComponent<Rigidbody>().isKinematic = false;
                Toy.GetComponent<RotateAroundParent>().Force();
                for (int i = 0; i <= transform.childCount - 1; i++)
                {
                    float angle = i * Mathf.PI * 2f / transform.childCount;
                    Vector3 newPos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius;
                    transform.GetChild(i).transform.DOKill();
                    // A zero duration snaps the remaining toys to their new places at once.
                    transform.GetChild(i).transform.DOLocalMove(newPos, 0f);
                    transform.GetChild(i).GetComponent<RotateAroundParent>().look();
                    transform.GetChild(i).transform.LookAt(transform);
                }
            }
            else
            {
                if (Col.gameObject.transform.parent != null)
                {
                    if (Col.gameObject.transform.parent.gameObject.tag == "Target")
                    {
                        // Here this ring holds no toys, so any rival whose parent is tagged Target
                        // and which holds at least one child ends the game.
                        if (Col.gameObject.transform.childCount > transform.childCount)
                        {
                            Instantiate(PsKill, transform.position, Quaternion.Euler(90, 0, 0));
                            Camera.main.GetComponent<MNGlobal>().GameOver();
                            gameObject.transform.parent.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Whenever anything leaves the trigger, the toys snap to full radius and their sprites are
    /// reset to the outward rotation.
    /// </summary>
    void OnTriggerExit(Collider Col)
    {
        for (int i = 0; i <= transform.childCount - 1; i++)
        {
            float angle = i * Mathf.PI * 2f / transform.childCount;
            Vector3 newPos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius;
            transform.GetChild(i).transform.localPosition = newPos;
            transform.GetChild(i).transform.GetChild(0).transform.localRotation = Quaternion.Euler(90, -90, 0);
            transform.GetChild(i).transform.LookAt(transform);
        }
    }
    void ButtonDown()
    {
        for (int i = 0; i <= transform.childCount - 1; i++)
        {
            float angle = i * Mathf.PI * 2f / transform.childCount;
            Vector3 newPos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius;
            transform.GetChild(i).transform.localPosition = newPos;
            transform.GetChild(i).transform.GetChild(0).transform.localRotation = Quaternion.Euler(90, -90, 0);
            transform.GetChild(i).transform.LookAt(transform);
        }
    }
    void ButtonUp()
    {
        for (int i = 0; i <= transform.childCount - 1; i++)
        {
            float angle = i * Mathf.PI * 2f / transform.childCount;
            // Release layout: half the radius, with sprites turned to a different facing.
            Vector3 newPos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius / 2f;
            transform.GetChild(i).transform.localPosition = newPos;
            transform.GetChild(i).transform.GetChild(0).transform.localRotation = Quaternion.Euler(90, 180, 0);
            transform.GetChild(i).transform.LookAt(transform);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The rotation is per frame and not scaled by deltaTime.
        transform.Rotate(new Vector3(0, rotationSpeed, 0));
        // A tap whose press and release land in the same frame changes nothing.
        if (Input.GetMouseButtonUp(0) && !Input.GetMouseButtonDown(0)) 
        {
            transform.parent.GetChild(1).GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();
            // Dividing by the same 1.5 that the press multiplied returns the camera to its size,
            // e.g. 10 becomes 15 on press and 10 again on release.
            Camera.main.GetComponent<MNCameraFollow>().CameraSize = Camera.main.GetComponent<MNCameraFollow>().CameraSize/1.5f;
            ButtonUp();
        }
        else if(Input.GetMouseButtonDown(0) && !Input.GetMouseButtonUp(0)) 
        {
            transform.parent.GetChild(1).GetChild(0).gameObject.GetComponent<ParticleSystem>().Stop();
            Camera.main.GetComponent<MNCameraFollow>().CameraSize = Camera.main.GetComponent<MNCameraFollow>().CameraSize*1.5f;
            ButtonDown();
        }
    }
}
