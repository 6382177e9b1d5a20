/*
 * Keeps a UI label on screen over a world object each LateUpdate and removes the label once the
 * tracked object's parent goes inactive. After a delay it either finds the object to track or
 * copies its own text onto that object's GetThisName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PDTrackGameObject : MonoBehaviour
{
    public GameObject TrackObject;
    public Vector3 Offset;
    private void Awake()
    {
        if (gameObject.name == "OurPlayerName")
        {
            StartCoroutine("getnamesupport");
        }
        // The tracked object must have a parent here and in LateUpdate.
        if (TrackObject != null && TrackObject.transform.parent.gameObject.tag != "Player")
        {
            StartCoroutine("Da");
        }
    }
    IEnumerator Da()
    {
        yield return new WaitForSecondsRealtime(1f);
        TrackObject.GetComponent<GetThisName>().ThisName = this.GetComponent<Text>().text;
    }
    IEnumerator getnamesupport()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        // If several objects carry the tag, the last one in the loop becomes the target.
        GameObject[] Players = GameObject.FindGameObjectsWithTag("OurPlayerNameHandler");
        foreach (GameObject P in Players)
        {
            TrackObject = P.gameObject;
        }
    }
    void LateUpdate()
    {
        if (TrackObject != null)
        {
            // WorldToScreenPoint gives pixel coordinates, and Offset is added in pixels.
            gameObject.transform.position = Camera.main.WorldToScreenPoint(TrackObject.transform.position) + Offset;
        }
        if (TrackObject != null && !TrackObject.transform.parent.gameObject.activeSelf)
        {
            Destroy(this.gameObject);
        }
    }
}
