/*
 * Keeps one instance alive across scene loads; any later copy destroys its own game object in
 * Awake.
 */
using UnityEngine;



public class GameBGM : MonoBehaviour
{
    public static GameBGM instance;
    private void Awake()//单列模式
    {
        if (instance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
    }
    void Start()
    {
      
    }

}
