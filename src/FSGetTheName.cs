/*
 * Saves the entered name, or a fixed default when the field is empty, sets the flag the launch
 * scene checks, and loads the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FSGetTheName : MonoBehaviour {
	
    public void GetInput(string name)
    {
		Debug.Log (name);

		if (name == string.Empty) 
		{
			PlayerPrefs.SetString ("FSName", "Player6042");
		}
		else 
		{
			PlayerPrefs.SetString ("FSName", name);
		}

		PlayerPrefs.SetInt ("WeHaveTheName", 1);
		SceneManager.LoadScene ("LXZZ");
    }
}
