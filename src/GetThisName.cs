/*
 * Holds a name string that EnemyBehaviour reads when it records podium places.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetThisName : MonoBehaviour
{
    public string ThisName = "aaaaaaaaaa";

    private void Start()
    {

    }

    private void Update()
    {
     
    }
}
