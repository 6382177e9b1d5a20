/*
 * On load, calls the Java method show_Inter_Ad on the current Android activity.
 */
using UnityEngine;
using DG.Tweening;


public class Win : MonoBehaviour
{
    void Awake()
    {
        CallShowAds();
    }
    public void CallShowAds()
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass(
        "com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>(
        "currentActivity");

        currentActivity.Call("show_Inter_Ad");
    }
}
