/*
 * Reloads the LXZZ scene whenever retryy is called, restarting the round.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class retry : MonoBehaviour {
  
    public void retryy()
    {
        SceneManager.LoadScene("LXZZ");
    }
}
