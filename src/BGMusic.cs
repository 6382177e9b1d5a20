/*
 * Keeps one music object alive across scene loads. The first Awake stores itself in instance and
 * survives unloading, and any later copy destroys itself at once. After KGetTheName.OnBack
 * destroys the instance, it tests false, so the next scene's copy takes over.
 */
using UnityEngine;

public class BGMusic : MonoBehaviour
{
    public static BGMusic instance;

    private void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
