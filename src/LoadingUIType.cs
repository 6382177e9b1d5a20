/*
 * Calls the Service's CallUIType in Awake. Three seconds later it loads GameStart1 or GameStart2
 * according to GlobalValue.UITpyeAppear; any other value loads nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingUIType : MonoBehaviour
{
    Service service;
    private void Awake()
    {
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        service.CallUIType();
    }
    void Start()
    {
        Invoke("GotoNext", 3f);
    }
    void Update()
    {

    }
    //根据UI 类型跳转
    private void GotoNext()
    {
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
