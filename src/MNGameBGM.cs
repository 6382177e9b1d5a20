/*
 * Keeps one object alive across scene loads, and any later copy destroys itself in Awake.
 */
using UnityEngine;

public class MNGameBGM : MonoBehaviour
{

    public static MNGameBGM instance;

    void Awake()
    {
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }
    void Start()
    {

    }
}
