/*
 * Back button that calls service.CallUIType, destroys AudioManager, then loads GameStart1 or
 * GameStart2 according to GlobalValue.UITpyeAppear. Any other value loads no scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class wSoundManager : MonoBehaviour
{
    public Service service;

    public void OnBackBtnClick()
    {
        service.CallUIType();

        Destroy(GameObject.Find("AudioManager"));

        if (GlobalValue.UITpyeAppear == 1)
        {
            SceneManager.LoadScene("GameStart1");
        }
        else if (GlobalValue.UITpyeAppear == 2)
        {
            SceneManager.LoadScene("GameStart2");
        }     
    }
}
