using UnityEngine;

public class AnimationEventText : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {

    
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnEvent()
    {

        Debug.Log("OK");



    }


}
