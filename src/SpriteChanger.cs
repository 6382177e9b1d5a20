/*
 * Blinks a sprite for the character stored in PlayerPrefs "CurrentChar": Start begins a loop
 * showing closed eyes for 0.2 seconds, then open eyes for 2 to 3 seconds, and CharChanged swaps to
 * the new character's open eyes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpriteChanger : MonoBehaviour {

    public List<Sprite> EyeOpened = new List<Sprite>();
    public List<Sprite> EyeClosed = new List<Sprite>();

    // Use this for initialization
    void Start () {
        StartCoroutine("CloseAndOpen");
    }

    IEnumerator CloseAndOpen()
    {
        GetComponent<SpriteRenderer>().sprite = EyeClosed[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
        yield return new WaitForSecondsRealtime(0.2f);
        GetComponent<SpriteRenderer>().sprite = EyeOpened[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
        yield return new WaitForSecondsRealtime(Random.Range(2f, 3f));
        StartCoroutine("CloseAndOpen");
    }

    public void CharChanged()
    {
        // Switches immediately, so a new selection shows without waiting for the next blink.
        GetComponent<SpriteRenderer>().sprite = EyeOpened[PlayerPrefs.GetInt("CurrentChar", 1) - 1];
    }
}
