/*
 * Drives a game-selection menu. Start loads the record array (ten zeros if none is saved), finds
 * the Service on "Main Camera" and shows the stored coin count. Buttons call the OnGame methods to
 * load scenes. Game five stays locked while CommentAppear is 1 and record slot 6 is 0, and Update
 * re-checks this every frame to show or hide Game5Lock.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class JYSJDZZscript : MonoBehaviour
{

    Service service;
    public Button CoinAddBtn;
    public Text CoinShowText;
    public GameObject Game5Lock;
    int _Coin;

    void Start()
    {
        // This must run before Update reads TheRecordNumber[6], and a saved array needs at least
        // seven entries.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        // Reads the same "Coin" key as GlobalValue.Coin, but only once, so the text does not
        // follow later changes.
        _Coin = PlayerPrefs.GetInt("Coin", 0);

        CoinShowText.text = _Coin.ToString();

        if (!Service.UnityEditor)
        {
            service.CallCheckAgain();
        }
    }
    //展示解锁后的界面
    void Update()
    {
        if (GlobalValue.CommentAppear == 1)
        {

            if (GlobalValue.TheRecordNumber[6] == 0)
            {
                Game5Lock.SetActive(true);
            }
            else
            {
                Game5Lock.SetActive(false);
            }
        }
        else
        {
            Game5Lock.SetActive(false);
        }

    }
    //调用Cdk窗口
    public void Cdkey()
    {

        service.CallCdkey();
    }
    //调用各游戏
    public void OnGame1()
    {

        service.CallUIType();
        SceneManager.LoadScene("WXGMainMenu");


    }
    public void OnGame2()
    {

        SceneManager.LoadScene("JYMainMenu");
    }
    public void OnGame3()
    {

        SceneManager.LoadScene("MainMenu");
    }
    public void OnGame4()
    {


        SceneManager.LoadScene("LXZZ");
    }
    public void OnGame5()
    {
        if (GlobalValue.CommentAppear == 1)
        {

            // Uses the same test as Update: while game five is locked, this calls CallComment(2)
            // instead of loading the scene.
            if (GlobalValue.TheRecordNumber[6] == 0)
            {
                service.CallComment(2);
            }
            else
            {
                SceneManager.LoadScene("MNMainMenu");
            }
        }
        else
        {

            SceneManager.LoadScene("MNMainMenu");
        }
    }
    public void OnGame6()
    {
        SceneManager.LoadScene("EnterName");
    }
}
