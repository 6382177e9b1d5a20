/*
 * Back button handler that loads the WXGMainMenu scene and destroys the object named AudioManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Back : MonoBehaviour
{
    private void Start()
    {

    }

    public void OnBackBtnClick()
    {
        SceneManager.LoadScene("WXGMainMenu");
        Destroy(GameObject.Find("AudioManager"));
    }
}
