using UnityEngine;
using Random = UnityEngine.Random;

public class AiControlTeam : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }



}
