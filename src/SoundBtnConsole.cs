/*
 * Sound toggle button where GlobalValue.AllSoundPlay set to true means muted: it shows the
 * soundOff sprite at volume 0, while false shows soundOn at full volume. Start applies the stored
 * flag and OnBtn flips it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class SoundBtnConsole : MonoBehaviour
{
    public Sprite soundOn;
    public Sprite soundOff;
    public AudioSource audioSource;
    // Use this for initialization
    void Start()
    {
        if (GlobalValue.AllSoundPlay == false)
        {
            gameObject.GetComponent<Image>().sprite = soundOn;
            audioSource.volume = 1f;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = soundOff;
            audioSource.volume = 0f;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnBtn()
    {

        // The flag, sprite and volume change together, so the icon matches the audio.
        if (GlobalValue.AllSoundPlay == true)
        {
            gameObject.GetComponent<Image>().sprite = soundOn;
            GlobalValue.AllSoundPlay = false;
            audioSource.volume = 1f;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = soundOff;
            GlobalValue.AllSoundPlay = true;
            audioSource.volume = 0f;
        }

    }
}
