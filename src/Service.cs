/*
 * Bridges the game to Android Java code. Each Call method fetches the current activity through
 * com.unity3d.player.UnityPlayer and invokes a named Java method, and each matching Get method
 * parses a string result and applies it. Purchases, rewarded videos and comment dialogs each
 * remember the pending request in a static order number, which is 99 when idle. The result handler
 * reads that number to choose the reward, usually coins in the Coin preference or an unlock flag.
 * Awake queries button availability, and GameExit routes the back action by the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Service : MonoBehaviour {
    public static Service instance;
    /// <summary>
    /// When true, Awake skips every Java call, so startup can run without the Android activity.
    /// </summary>
    public static bool UnityEditor = false;
    /// <summary>
    /// Scratch total holding the coin count most recently computed by a reward handler, which is
    /// also what gets displayed.
    /// </summary>
    private int _Coin;
    private GameObject Back;
    private GameObject BackmenuButton;
    /// <summary>
    /// Pending purchase id, set by the CallPay methods and by GetBudanCallback and read by
    /// GetPayCallback; 99 means none.
    /// </summary>
    static int order_num = 99;
    /// <summary>
    /// Pending rewarded-video id from CallVideo; 99 is also a reward branch in GetVideoCallback.
    /// </summary>
    public static int order_num1 = 99;
    /// <summary>
    /// Pending comment-dialog id from CallComment; it is reset to 99 after a successful result.
    /// </summary>
    public static int order_num2 = 99;
    void Awake(){
        // Indices 0 and 6 of this array are set to 1 by the purchase and comment rewards below and
        // saved back under the same key.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
        // Time.timeScale persists across scene loads, so it is reset here in case the previous
        // scene slowed or paused time.
        Time.timeScale = 1;
        if (!UnityEditor) {
            // Only the two start scenes ask the Java side for pending Budan orders, and
            // GetBudanCallback grants any it reports.
            if (SceneManager.GetActiveScene().name == "GameStart1" || SceneManager.GetActiveScene().name == "GameStart2") {
                CallBudan();
            }
            // The matching GetValueOf handlers store the answers in GlobalValue.VideoAppear and
            // GlobalValue.CommentAppear.
            CallVideoAppeared();
            CallCommentAppeared();
        }

        
    }

    void Start() {
        // GameExit reads Back only in the LXZZ scene, so it is cached only there, and Canvas1 must
        // contain a child named Back.
        if (SceneManager.GetActiveScene().name == "LXZZ") {
            GameObject canvas = GameObject.Find("Canvas1");
            Back = canvas.transform.Find("Back").gameObject;
        }
        
    }
    void Update() {
        
        
    }
    
    /// <summary>
    /// Starts a purchase of item index. Order 1 tells GetPayCallback to grant 500 coins and a
    /// one-time flag, while CallPay2 to CallPay5 differ only in order number and therefore coin
    /// amount.
    /// </summary>
    public void CallPay1 (int index)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        // order_num must be set before SDKPay is invoked, because the result handler reads only
        // this static and not the index.
        order_num = 1;
        obj_Activity.Call("SDKPay", index,order_num); //调用Activity的方法
    }
    
    public void CallPay2(int index)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        order_num = 2;
        obj_Activity.Call("SDKPay", index, order_num); //调用Activity的方法
    }

    public void CallPay3(int index)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        order_num = 3;
        obj_Activity.Call("SDKPay", index, order_num); //调用Activity的方法
    }

    public void CallPay4(int index)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        order_num = 4;
        obj_Activity.Call("SDKPay", index, order_num); //调用Activity的方法
    }
    public void CallPay5(int index)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        order_num = 5;
        obj_Activity.Call("SDKPay", index, order_num); //调用Activity的方法
    }

    public void CallPay9(int index)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        order_num = 9;
        obj_Activity.Call("SDKPay", index, order_num); //调用Activity的方法
    }
    public void GetPayCallback(string str)
    {
        // bool.Parse accepts only "True" or "False", ignoring case, and throws otherwise; a false
        // result leaves order_num pending.
        bool suc = bool.Parse(str);
        if (suc)
        {
            // Order 1 is a one-time pack: it sets record flag 0, saves the array and hides the
            // Buy1 button found by its full path under Canvas.
            if(order_num == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);
                GlobalValue.TheRecordNumber[0] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
                GameObject.Find("Canvas").transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject.SetActive(false);
            }
            else if( order_num == 2)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if( order_num == 3)
            {
                // For example, with 1200 coins saved, order 3 stores 6200.
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if( order_num == 4)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 10000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if( order_num == 5)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 20000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            
            // The display refresh and the reset to 99 happen only after a successful result.
            GetComponent<JYSJDZZscript>().CoinShowText.text = _Coin.ToString();
            order_num = 99;
        }
    }


    /// <summary>
    /// Tells the Java side the menu screen is showing; CallInGame does the same for the game
    /// screen.
    /// </summary>
    public void CallInMenu()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("in_Maps_Screen"); //调用Activity的方法
    }

    public void CallInGame()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("in_Game_Screen"); //调用Activity的方法
    }

    /// <summary>
    /// num selects the reward GetVideoCallback grants after the ad; it is kept in order_num1 and
    /// also passed to Java.
    /// </summary>
    public void CallVideo(int num)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        order_num1 = num;
        obj_Activity.Call("show_Inter_Video_Ad",order_num1); //调用Activity的方法
    }
    public void GetVideoCallback(string str)
    {
        bool suc = bool.Parse(str);
        if (suc)
        {
            if (order_num1 == 1)
            {
                // Order 1 adds 500 coins; unlike GetPayCallback, this handler does not refresh the
                // coin display.
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);

            }else if( order_num1 == 2 || order_num1 == 3 ||
                        order_num1 == 4)
            {
                
            }else if( order_num1 == 5)
            {
                // Order 5 unlocks the current character: the GameObject named by the CurrentChar
                // number has isLock cleared, and a preference keyed by that same number is set to
                // 0.
                GameObject.Find(PlayerPrefs.GetInt("CurrentChar").ToString()).GetComponent<PlayerLock>().isLock = false;
                PlayerPrefs.SetInt(PlayerPrefs.GetInt("CurrentChar").ToString(), 0);
            }else if( order_num1  == 6)
            {
               
                
            }else if( order_num1 == 7)
            {
                // Order 7 flips CurrentCharlockN from 0 to 1 for the current character N, which
                // defaults to 1, and hides the lock text; character 1 is excluded. For example,
                // CurrentChar 3 with CurrentCharlock3 at 0 ends with CurrentCharlock3 at 1.
                if (PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar", 1)) == 0 &&
                 PlayerPrefs.GetInt("CurrentChar",1) != 1)
                {
                    PlayerPrefs.SetInt("CurrentCharlock" + PlayerPrefs.GetInt("CurrentChar",1), 1);
                    transform.GetComponent<IXMEDEXGlobal>().LockText.gameObject.SetActive(false);
                }
            }else if( order_num1 == 8)
            {
                
            }else if(order_num1 == 9)
            {
                PlayerPrefs.SetInt("NumberTime", PlayerPrefs.GetInt("NumberTime") + 4);
            }else if( order_num1 == 10 )
            {
                
            }else if(order_num1 == 99)
            {
                // Id 99 unlocks the next level. With CurrentUnlock 3, it sets UnLock4 to 1,
                // advances CurrentUnlock to 4 and then calls MNGlobal.DDD on this object.
                PlayerPrefs.SetInt("UnLock" + (PlayerPrefs.GetInt("CurrentUnlock") + 1), 1);
                PlayerPrefs.SetInt("CurrentUnlock", PlayerPrefs.GetInt("CurrentUnlock") + 1);
                gameObject.GetComponent<MNGlobal>().DDD();
            }
            else if( order_num1 == 12)
            { 
                
            } else if(order_num1 == 13){
                KGlobal.revivenum++;
            }

            // After a success the id returns to 99, which is itself the level-unlock branch above.
            order_num1 = 99;
        }
    }


    
    /// <summary>
    /// num picks the reward in GetCmCallback: 1 grants 5000 coins and 2 unlocks game 5.
    /// </summary>
    public void CallComment(int num)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        order_num2 = num;
        obj_Activity.Call("show_Cm_Dialog", order_num2); //调用Activity的方法
    }
    public void GetCmCallback(string str)
    {
        bool suc = bool.Parse(str);
        if (suc)
        {
            if (order_num2 == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num2 == 2)
            {
                // Order 2 hides the Game5Lock overlay and saves record flag 6 together with the
                // rest of the array.
                gameObject.GetComponent<JYSJDZZscript>().Game5Lock.SetActive(false);
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }

            order_num2 = 99;
            // Re-queries whether the comment button should still be offered after a successful
            // comment.
            CallCommentAppeared();
        }
    }

    public void CallVideoAppeared()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("get_Show_Video_Button"); //调用Activity的方法
    }
    public void GetValueOfVideoCallback(string str)
    {
        // int.Parse throws on non-numeric text; the value is stored unchanged for other code to
        // read.
        int suc = int.Parse(str);
        GlobalValue.VideoAppear = suc;
    }
    
    public void CallCommentAppeared()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("get_Show_Cm_Button"); //调用Activity的方法
    }
    public void GetValueOfCommentCallback(string str)
    {
        int suc = int.Parse(str);
        GlobalValue.CommentAppear = suc;
    }


    public void CallCdkey()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("show_Ex_Dialog"); //调用Activity的方法
    }
    /// <summary>
    /// A redeemed code id n from 1 to 10 adds 500 times n coins, so id 4 adds 2000; the total is
    /// saved and shown.
    /// </summary>
    public void GetEx_ID(string str)
    {
        int suc = int.Parse(str);
        if(suc == 1){
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;

        }else if(suc == 2)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
        }else if(suc == 3){
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1500;
        }else if(suc == 4){
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2000;
        }else if(suc == 5){
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2500;
        }else if(suc == 6){
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3000;
        }else if(suc == 7){
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3500;
        }else if(suc == 8){
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4000;
        }else if(suc == 9){
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4500;
        }else if(suc == 10){
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
        }
        PlayerPrefs.SetInt("Coin", _Coin);
        GetComponent<JYSJDZZscript>().CoinShowText.text = _Coin.ToString();
    }



    public void CallGetNoTest_BL()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("get_NoTest_BL"); //调用Activity的方法
    }

    public void GetPercentCallback(string str)
    {
        int suc = int.Parse(str);
        GlobalValue.GetNoTest_BL = suc;
    }


    public void CallBudan()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("check_Budan_Now"); //调用Activity的方法
    }

    /// <summary>
    /// A nonzero value is treated as an order number and granted by replaying GetPayCallback as a
    /// success, so 3 adds 5000 coins; 0 means nothing is pending.
    /// </summary>
    public void GetBudanCallback(string str)
    {
        int suc = int.Parse(str);
        if (suc != 0)
        {
            order_num = suc;
            GetPayCallback("true");
        }
    }



    /// <summary>
    /// Asks the Java side for an ad level, and GetShowAdsLevel stores the parsed answer in
    /// GlobalValue.
    /// </summary>
    public void CallShowAdsLevel()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("get_Show_Ad_Level"); //调用Activity的方法
    }
    public void GetShowAdsLevel(string str)
    {
        int suc = int.Parse(str);
        GlobalValue.GetShowAdsLevel = suc;
    }





    public void CallShowAds()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("show_Inter_Ad"); //调用Activity的方法
    }



    public void CallCheckAgain()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("checkSendFlag_Again"); //调用Activity的方法
    }
    

    /// <summary>
    /// str0 is passed unchanged to the Java showToast method.
    /// </summary>
    public void CallShowToast(string str0)
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("showToast",str0); //调用Activity的方法
    }
    /// <summary>
    /// Routes the exit action by active scene. Menu scenes destroy their music object and load
    /// GameStart1 or GameStart2 according to GlobalValue.UITpyeAppear, loading nothing for other
    /// values. The mode menus return to JYMainMenu, and the start scenes hand exit to Java.
    /// </summary>
    public void GameExit(){
        if(SceneManager.GetActiveScene().name == "EnterName"){
            Destroy(BGMusic.instance.gameObject);
            if(GlobalValue.UITpyeAppear == 1){
                SceneManager.LoadScene("GameStart1");
            }else if(GlobalValue.UITpyeAppear == 2){
                SceneManager.LoadScene("GameStart2");
            }
        }else if(SceneManager.GetActiveScene().name == "MainMenu"){
            Destroy(GameBGM.instance.gameObject);
            if(GlobalValue.UITpyeAppear == 1){
                SceneManager.LoadScene("GameStart1");
            }else if(GlobalValue.UITpyeAppear == 2){
                SceneManager.LoadScene("GameStart2");
            }

        }else if(SceneManager.GetActiveScene().name == "WXGMainMenu"){
            // This requests a fresh UI type, but the check below uses whatever value GlobalValue
            // already holds.
            CallUIType();
            // In this scene the music object is found by name rather than through a singleton
            // instance.
            Destroy(GameObject.Find("AudioManager"));
            if(GlobalValue.UITpyeAppear == 1){
                SceneManager.LoadScene("GameStart1");
            }else if(GlobalValue.UITpyeAppear == 2){
                SceneManager.LoadScene("GameStart2");
            }

        }else if(SceneManager.GetActiveScene().name == "JYMainMenu"){
            Destroy(JYGameBGM.instance.gameObject);
            if(GlobalValue.UITpyeAppear == 1){
                SceneManager.LoadScene("GameStart1");
            }else if(GlobalValue.UITpyeAppear == 2){
                SceneManager.LoadScene("GameStart2");
            }
        }else if(SceneManager.GetActiveScene().name == "1PlayerModeMenu" || SceneManager.GetActiveScene().name == "2PlayerModeMenu"){
            SceneManager.LoadScene("JYMainMenu");
        }else if(SceneManager.GetActiveScene().name == "MNMainMenu"){
            Destroy(MNGameBGM.instance.gameObject);
            if(GlobalValue.UITpyeAppear == 1){
                SceneManager.LoadScene("GameStart1");
            }else if(GlobalValue.UITpyeAppear == 2){
                SceneManager.LoadScene("GameStart2");
            }
        }else if(SceneManager.GetActiveScene().name == "LXZZ"){
            // In LXZZ the exit proceeds only while the cached Back panel is active; otherwise the
            // call does nothing.
            if(Back.activeSelf)
            {
                if(GlobalValue.UITpyeAppear == 1){
                    SceneManager.LoadScene("GameStart1");
                }else if(GlobalValue.UITpyeAppear == 2){
                    SceneManager.LoadScene("GameStart2");
                }
            }
        }else if(SceneManager.GetActiveScene().name == "GameStart1" || SceneManager.GetActiveScene().name == "GameStart2"){
            // The start scenes are the top of the navigation, so exiting there is delegated to the
            // Java gameExit method.
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
            AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
            obj_Activity.Call("gameExit"); //调用Activity的方法
        }
     }
    
    public void OpenMoreGame()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("JD_MoreGame"); //调用Activity的方法
    }
    public void CallUIType()
    {
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); //获取Android类
        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //获取Activity对象
        obj_Activity.Call("get_UI_Type"); //调用Activity的方法
    }
    /// <summary>
    /// A value of 1 or 2 selects which start scene GameExit loads.
    /// </summary>
    public void GetUIType (string str)
    {
        int suc = int.Parse(str);
        GlobalValue.UITpyeAppear = suc;
    }
    public void OpenInfo(){
        GameObject canvas =  GameObject.Find("Canvas");
        Transform Information = canvas.transform.Find("Information");
        // Find returns null when Canvas has no Information child, so the panel is shown only if it
        // exists.
        if(Information != null)
        {
            Information.gameObject.SetActive(true);
        }
    }
}
