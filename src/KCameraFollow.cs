/*
 * Each physics step, moves the camera 5% of the way toward a point offset from FollowedObject, at
 * the fixed height Yoffset. Start sets the offsets to 18 up and 20 back and copies them into the
 * static newyoffset and newzoffset. When other code changes those statics, the live Y and Z
 * offsets ease toward them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class KCameraFollow : MonoBehaviour
{
    public Transform FollowedObject;
    public float Yoffset;
    public float Zoffset;
    public float Xoffset;
    public static float newxoffset, newyoffset, newzoffset;

    public GameObject SizeUp;

    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = 60;
        Yoffset = 18;
        Zoffset = -20;
        newxoffset = Xoffset;
        newyoffset = Yoffset;
        newzoffset = Zoffset;


    }

    public  void DoSize()
    {
        StartCoroutine("DoSizeUp");
    }
    IEnumerator DoSizeUp()
    {
        SizeUp.transform.DOKill();
        SizeUp.GetComponent<Image>().DOKill();
        SizeUp.transform.DOScale(SizeUp.transform.localScale * 1.1f, 0.2f);
        SizeUp.GetComponent<Image>().DOFade(1f, 0.2f);
        yield return new WaitForSecondsRealtime(2f);
        SizeUp.transform.DOScale(SizeUp.transform.localScale / 1.1f, 0.2f);
        SizeUp.GetComponent<Image>().DOFade(0f, 0.5f);
    }

    void FixedUpdate()
    {


        // Height is Yoffset itself, not relative to the target's height.
        Vector3 TheNewPosition = new Vector3(FollowedObject.position.x + Xoffset, Yoffset, FollowedObject.position.z + Zoffset);
        transform.position = Vector3.Lerp(transform.position, TheNewPosition, 0.05f);
        // Z eases only while Y still differs from its target.
        if (Yoffset != newyoffset)
        {
            Yoffset = Mathf.Lerp(Yoffset, newyoffset, Time.fixedDeltaTime * 10);
            Zoffset = Mathf.Lerp(Zoffset, newzoffset, Time.fixedDeltaTime * 10);
        }

    }
}
