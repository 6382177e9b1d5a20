/*
 * Tracks ground contact for a player, chosen by whether the parent's name contains "One" or "Two",
 * by setting InContact on that player's controller. When the parent is player two and the saved
 * mode is 1, which is the default, Start adds an AiController and removes this component. From
 * then on, AiController handles contact and also adds random pushes.
 */
using UnityEngine;

public class CreatePollygonCollider : MonoBehaviour
{
    void Start()
    {
        if (transform.parent.name.Contains("Two") && PlayerPrefs.GetInt("mode", 1) == 1)
        {
            gameObject.AddComponent<AiController>();
            // Removing this component stops it and AiController from both handling the same
            // collisions.
            Destroy(GetComponent<CreatePollygonCollider>());
        }
    }
    
    private void OnCollisionStay2D(Collision2D Col)
    {
        if (Col.gameObject.tag == "ForeGround")
        {
            // A parent whose name contains both words takes the "One" branch.
            if (transform.parent.name.Contains("One"))
            {
                transform.parent.gameObject.GetComponent<JYPlayerController>().InContact = true;
            }else if(transform.parent.name.Contains("Two"))
            {
                transform.parent.gameObject.GetComponent<PlayerTwoController>().InContact = true;
            }
        }
             
    }



    private void OnCollisionExit2D(Collision2D Col)
    {
        if (Col.gameObject.tag == "ForeGround")
        {
            if (transform.parent.name.Contains("One"))
            {
                transform.parent.gameObject.GetComponent<JYPlayerController>().InContact = false;
            }
            
            
            else if (transform.parent.name.Contains("Two"))
            {
                transform.parent.gameObject.GetComponent<PlayerTwoController>().InContact = false;
            }
        }
    }
}
