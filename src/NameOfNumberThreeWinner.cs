/*
 * The third podium line shows the thirdplace value that EnemyBehaviour writes when an opponent
 * falls.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameOfNumberThreeWinner : MonoBehaviour
{
    private Text txt;

    private void Start()
    {
        txt = GetComponent<Text>();
    }

    private void Update()
    {
        txt.text = "3. " + PlayerPrefs.GetString("thirdplace");
    }
}
