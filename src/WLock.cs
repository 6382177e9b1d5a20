/*
 * Toggles the lock panel. Showing it hides the start button and shows the video-reward button, and
 * hiding it reverses all three.
 */
using UnityEngine;

public class WLock : MonoBehaviour
{
    public GameObject startButton;

    public GameObject videoReward;

    public void SetHide()
    {
        base.gameObject.SetActive(false);
        startButton.SetActive(true);
        videoReward.SetActive(false);
    }

    public void SetShow()
    {
        base.gameObject.SetActive(true);
        startButton.SetActive(false);
        videoReward.SetActive(true);
    }
}
