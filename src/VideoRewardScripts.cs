/*
 * Shows itself only when GlobalValue.VideoAppear is 1; the button handler passes 9 to
 * service.CallVideo.
 */
using UnityEngine;

public class VideoRewardScripts : MonoBehaviour {
    public Service service;
	// Use this for initialization
	void Start () {
		if (GlobalValue.VideoAppear==1){
			gameObject.SetActive (true);
        }else{
			gameObject.SetActive (false);
		}
	}
    public void rewardBtnClick()
    {
        service.CallVideo(9);
    }
}
