using UnityEngine;
using UnityEngine.SceneManagement;

public class lxzzBack : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void Back(){

		if (GlobalValue.UITpyeAppear==1) {
			SceneManager.LoadScene ("GameStart1");
		} else if (GlobalValue.UITpyeAppear==2){
			SceneManager.LoadScene ("GameStart2");
		}
	}
}
