/*
 * Screen label for a tracked object. It shows a random name from a Resources text list, or the
 * saved player name on the label called OurPlayerName. It stores that name in the target's
 * NamePosition and follows the target on screen each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TrackGameObject : MonoBehaviour
{
    public List<string> names;
    public GameObject TrackObject;
    public string[] lines;
    string TheNameTodisplay;

    public Vector3 Offset;

    Text txt;

    // Use this for initialization
    void Start()
    {

        txt = GetComponent<Text>();

        var ourList = Resources.Load<TextAsset>("OurListOfNames");
        string[] lines = ourList.text.Split("\n"[0]);



        // The int overload excludes Length, so the index stays in range.
        TheNameTodisplay = lines[Random.Range(0, lines.Length)];

        if (gameObject.name == "OurPlayerName")
        {
            GetComponent<Text>().text = PlayerPrefs.GetString("MNName");
        }
        else
        {

            GetComponent<Text>().text = TheNameTodisplay;
        }



        TrackObject.GetComponent<NamePosition>().name = GetComponent<Text>().text;

    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (TrackObject != null)
        {
            if (TrackObject.activeInHierarchy)
            {
                gameObject.transform.position = Camera.main.WorldToScreenPoint(TrackObject.transform.position) + Offset;
            }
            else
            {
                // An inactive target sends the label to the projection of a far world point,
                // moving it away from the object.
                gameObject.transform.position = Camera.main.WorldToScreenPoint(new Vector3(10000, 0, 0));
            }
        }
    }
}
