/*
 * Keeps a ring of collected toys orbiting a character and decides when that character gains toys,
 * loses them or is knocked out. Start, every pickup, every loss and every trigger exit re-run the
 * same even-spacing layout over the current children. The sphere trigger radius is kept equal to
 * the ring radius. Growth and shrinking are mirrored on the parent's MNAiControl. The shared
 * counters and kill texts on the main camera's MNGlobal are updated here, which may end the match
 * through GameWin.
 */
using DG.Tweening;
using PixelPlay.OffScreenIndicator;
using UnityEngine;
using UnityEngine.UI;

public class ChildBehaviourAi : MonoBehaviour {
    int i;

    public GameObject Circle;
    float rotationSpeed;

    public GameObject UiKill;
    public GameObject PsKill;
    /// <summary>
    /// Ring radius in local units. It is copied to the SphereCollider radius after every change and
    /// moves by 0.05 per toy gained or lost.
    /// </summary>
    public float radius = 4f;
    int numberOfObjects = 10;

    Sprite MySp;

    private void Start() {
        // One sprite is picked at random per ring and applied to every toy it holds now or
        // collects later.
        MySp = Camera.main.GetComponent<MNGlobal>().OurCharacterSprites[Random.Range(0, Camera.main.GetComponent<MNGlobal>().OurCharacterSprites.Count)];
        // Each ring counts itself in here. The knockout branches below subtract it again, and a
        // count of zero leads to the win check.
        Camera.main.GetComponent<MNGlobal>().NumberOfPlayers++;

        rotationSpeed = transform.parent.GetComponent<MNAiControl>().RotationSpeed;
        for (int i = 0; i <= transform.childCount - 1; i++) {
            // Spacing is a full turn divided by the child count. With 4 children and radius 4, the
            // targets are (4,0,0), (0,0,4), (-4,0,0) and (0,0,-4).
            float angle = i * Mathf.PI * 2f / transform.childCount;
            Vector3 newpos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * (radius);

            // Killing the running tweens first stops an older move from fighting the new target.
            transform.GetChild(i).transform.DOKill();
            transform.GetChild(i).transform.DOLocalMove(newpos, 0.2f);

            transform.GetChild(i).GetComponent<RotateAroundParent>().look();
            transform.GetChild(i).transform.LookAt(transform);
            transform.GetChild(i).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = MySp;
        }

        GetComponent<SphereCollider>().radius = radius;
    }

    private void OnTriggerStay(Collider Col) {
        if (Col.gameObject.tag == "Toy") {
            // Only loose toys are taken. A toy already parented to another ring is ignored here.
            if (Col.gameObject.transform.parent == null) {
                radius += 0.05f;
                GetComponent<SphereCollider>().radius = radius;

                transform.parent.gameObject.GetComponent<MNAiControl>().Grow();

                Col.gameObject.GetComponent<SphereCollider>().enabled = false;
                // Reparenting the toy and making it kinematic hands its motion to this ring's
                // rotation instead of to physics.
                Col.gameObject.transform.parent = transform;
                Col.gameObject.GetComponent<Rigidbody>().isKinematic = true;

                Col.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = MySp;

                for (int i = 0; i <= transform.childCount - 1; i++) {
                    float angle = i * Mathf.PI * 2f / transform.childCount;
                    Vector3 newpos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * (radius);

                    transform.GetChild(i).transform.DOKill();
                    transform.GetChild(i).transform.DOLocalMove(newpos, 0.2f);
                    transform.GetChild(i).GetComponent<RotateAroundParent>().look();

                    transform.GetChild(i).transform.LookAt(transform);

                }
            }
        } else if (transform.childCount != 0) {
            // Any non-toy contact while holding toys sheds one toy. OnTriggerStay fires every
            // physics step during an overlap, so contact drains the ring one toy per step, and
            // only an empty ring reaches the knockout branch below.
            transform.parent.gameObject.GetComponent<MNAiControl>().Small();
            radius -= 0.05f;
            GetComponent<SphereCollider>().radius = radius;

            // The highest-index child is the one released.
            GameObject shooted = transform.GetChild(transform.childCount - 1).gameObject;

            shooted.transform.parent = null;
            shooted.GetComponent<Rigidbody>().isKinematic = false;
            shooted.GetComponent<RotateAroundParent>().Force();

            for (int i = 0; i <= transform.childCount - 1; i++) {
                float angle = i * Mathf.PI * 2f / transform.childCount;
                Vector3 newpos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * (radius);

                transform.GetChild(i).transform.DOKill();
                // Zero duration snaps the remaining toys into place immediately.
                transform.GetChild(i).transform.DOLocalMove(newpos, 0.0f);
                transform.GetChild(i).GetComponent<RotateAroundParent>().look();
                transform.GetChild(i).transform.LookAt(transform);
            }
        } else {
            // This is reached only with no toys left. The ring is knocked out by another object
            // whose parent is tagged Player or Target and which holds at least one child, since
            // this ring now holds none.
            if (Col.gameObject.transform.parent != null) {
                if (Col.gameObject.transform.parent.gameObject.tag=="Player" && (Col.gameObject.transform.childCount>transform.childCount)) {
                    UiKill.GetComponent<PlayerKilledMessage>().namekilled = transform.parent.transform.GetChild(1).GetComponent<NamePosition>().name;
                    UiKill.GetComponent<PlayerKilledMessage>().trig();
                    Instantiate(PsKill,transform.position,Quaternion.Euler(90, 0, 0));
                    // Deactivating the parent removes the whole character, not just its ring.
                    gameObject.transform.parent.gameObject.SetActive(false);
                    Camera.main.GetComponent<MNGlobal>().NumberOfPlayers--;
                    Camera.main.GetComponent<MNGlobal>().NumberOfMykilled++;

                    // This persisted kill total is what MNGlobal.DDD reads to unlock characters.
                    // Only knockouts by a Player-tagged ring add to it or to NumberOfMykilled.
                    PlayerPrefs.SetInt("MyKilled", PlayerPrefs.GetInt("MyKilled", 0) + 1);

                    Camera.main.GetComponent<MNGlobal>().allKilled.text = "总击败数 : "+(9-Camera.main.GetComponent<MNGlobal>().NumberOfPlayers);
                    Camera.main.GetComponent<MNGlobal>().myKilled.text = "击败数 : " + Camera.main.GetComponent<MNGlobal>().NumberOfMykilled;

                    // The gameStart check keeps a win from being declared after the match has
                    // already ended.
                    if (Camera.main.GetComponent<MNGlobal>().NumberOfPlayers==0 && MNGlobal.gameStart) {
                        Camera.main.GetComponent<MNGlobal>().GameWin();
                    }
                }

                // Same knockout for Target-tagged rings, except that no kill is credited.
                if (Col.gameObject.transform.parent.gameObject.tag == "Target" && (Col.gameObject.transform.childCount > transform.childCount)) {
                    UiKill.GetComponent<PlayerKilledMessage>().namekilled = transform.parent.transform.GetChild(1).GetComponent<NamePosition>().name;
                    UiKill.GetComponent<PlayerKilledMessage>().trig();
                    Instantiate(PsKill,transform.position, Quaternion.Euler(90, 0, 0));
                    gameObject.transform.parent.gameObject.SetActive(false);
                    Camera.main.GetComponent<MNGlobal>().NumberOfPlayers--;

                    Camera.main.GetComponent<MNGlobal>().allKilled.text = "总击败数 : "+(9-Camera.main.GetComponent<MNGlobal>().NumberOfPlayers);

                    if (Camera.main.GetComponent<MNGlobal>().NumberOfPlayers==0 && MNGlobal.gameStart) {
                        Camera.main.GetComponent<MNGlobal>().GameWin();
                    }
                }
            }
        }
    }

    private void OnTriggerExit(Collider Col) {
        for (int i = 0; i <= transform.childCount - 1; i++) {
            float angle = i * Mathf.PI * 2f / transform.childCount;
            Vector3 newpos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * (radius);
            // Unlike the tweened layouts, exit sets positions directly and resets each sprite
            // child's local rotation to (90,-90,0).
            transform.GetChild(i).transform.localPosition = newpos;

            transform.GetChild(i).transform.GetChild(0).transform.localRotation=Quaternion.Euler(90,-90,0);
            transform.GetChild(i).transform.LookAt(transform);
        }
    }

    private void Update() {
        // Spins the ring by rotationSpeed degrees around Y on every rendered frame, which carries
        // all the toys around the character.
        transform.Rotate(new Vector3(0f,rotationSpeed,0f));
    }

}
