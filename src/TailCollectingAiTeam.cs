/*
 * Declares a MonoBehaviour whose Start and Update bodies are both empty.
 */
using UnityEngine;

public class TailCollectingAiTeam : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
