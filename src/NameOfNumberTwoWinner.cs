/*
 * The second podium line shows the secondplace value that EnemyBehaviour writes when an opponent
 * falls.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameOfNumberTwoWinner : MonoBehaviour
{
    private Text txt;

    private void Start()
    {
        txt = GetComponent<Text>();
    }

    private void Update()
    {
        txt.text = "2. " + PlayerPrefs.GetString("secondplace");
    }
}
