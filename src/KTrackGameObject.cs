/*
 * Pins this UI label over TrackObject's screen position plus Offset each frame and renames
 * TrackObject to the label's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class KTrackGameObject : MonoBehaviour
{
    public GameObject TrackObject;
    public Vector3 Offset;

    private void LateUpdate()
    {
        if(TrackObject!=null)
        {
            gameObject.transform.position = Camera.main.WorldToScreenPoint(TrackObject.transform.position) + Offset;
            TrackObject.name= transform.GetComponent<Text>().text;
        }
    }
}
