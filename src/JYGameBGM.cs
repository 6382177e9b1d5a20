/*
 * Keeps a single background-music player alive across scene loads and sets its volume from
 * GlobalValue.AllSoundPlay and the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class JYGameBGM : MonoBehaviour {
    public static JYGameBGM instance;
    private void Awake()
    {
        // A later copy, such as one in a reloaded menu scene, is destroyed so that only the first
        // player survives.
        if (instance!=null)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        
    }
	void Start () {
		if (GlobalValue.AllSoundPlay == false)
        {
            gameObject.GetComponent<AudioSource>().volume = 1.0f;

        }
        else
        {
            gameObject.GetComponent<AudioSource>().volume = 0.0f;

        }
    }
    private void Update()
    {

        
    }

    public void Music()
    {
        // Music plays at full volume only in the three menu scenes while AllSoundPlay is false;
        // everywhere else it is muted.
        if (!GlobalValue.AllSoundPlay && (SceneManager.GetActiveScene().name == "JYMainMenu" || SceneManager.GetActiveScene().name == "1PlayerModeMenu" || SceneManager.GetActiveScene().name == "2PlayerModeMenu"))
        {
            gameObject.GetComponent<AudioSource>().volume = 1.0f;

        }
        else
        {
            gameObject.GetComponent<AudioSource>().volume = 0.0f;

        }
    }
}
