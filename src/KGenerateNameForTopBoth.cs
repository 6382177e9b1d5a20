/*
 * Picks one random name at start from the OurListOfNames text resource, one name per line. The
 * label shows that name only while the KTrackGameObject on the same object has a TrackObject, and
 * is empty otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KGenerateNameForTopBoth : MonoBehaviour
{
    public List<string> names;
    public string[] lines;
    string TheNameTodisplay;
    Text txt;
    
    // Start is called before the first frame update
    void Start()
    {
       
        txt = GetComponent<Text>();
        TextAsset theList = Resources.Load<TextAsset>("OurListOfNames");
        // Splits on '\n' only, so a file with CRLF endings leaves a trailing '\r' on each name.
        lines = theList.text.Split("\n"[0]);
        TheNameTodisplay = lines[UnityEngine.Random.Range(0, lines.Length)];

    } 

    // Update is called once per frame
    void Update()
    {
        
        if (GetComponent<KTrackGameObject>().TrackObject!=null)
        {
            txt.text = TheNameTodisplay;
        }
        else
        {
            txt.text = string.Empty ;
        }
       
    }
}
