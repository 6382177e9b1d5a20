/*
 * Fills the defeat screen from KGlobal statics when it starts, and Back returns to the EnterName
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoseGameUI : MonoBehaviour
{
    public Text textName;
    public Text textnum;
    public Text killnum;

    // Start is called before the first frame update
    void Start()
    {
        killnum.text = "击败：" + KGlobal.PlayerKillsNumber;
        textName.text = "被【" + KGlobal.ByKillName + "】击败";
        // Rank is 11 minus KillsNumber, so KillsNumber 3 shows 8.
        textnum.text = "第" + (11 - KGlobal.KillsNumber) + "名";

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Back()
    {
        SceneManager.LoadScene("EnterName");
    }
}
