using UnityEngine;

public class SpaceType : MonoBehaviour {

    public int type=0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
