/*
 * Sets up the menu before a match. Start resets the KGlobal revive and level counters, fills the
 * name field from the saved SixName, and shows the revive button only when VideoAppear is 1.
 * GetInput saves the typed name, and PlayB loads one of seven arena scenes at random. OnBack
 * destroys the shared music object, then loads the start scene for the current UI type.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class KGetTheName : MonoBehaviour
{
    Service service;int randomstage;
    public GameObject revivebtn;
    public InputField PlayerNameField;
    // Start is called before the first frame update
    void Start()
    {

        // Needs an object named exactly "Main Camera" that has a Service component.
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        KGlobal.revivenum = 0 ;
        KGlobal.levelnum = 1 ;

        // GetInput stores this same default in place of an empty entry, so the field never comes
        // back empty.
        PlayerNameField.text = PlayerPrefs.GetString("SixName", "帅帅的我");
        if (GlobalValue.VideoAppear == 1)
        {

            revivebtn.SetActive(true);
        }

        else
        {
            revivebtn.SetActive(false);
        }
    }

    /// <summary>
    /// Saves the name under SixName, using the default for an empty string, and sets
    /// SixWeHaveTheName to 1 as a flag that a name was chosen.
    /// </summary>
    public void GetInput(string name)
    {
        Debug.Log(name);
        if (name == string.Empty)
        {
            PlayerPrefs.SetString("SixName","帅帅的我");
        }
        else
        {
            PlayerPrefs.SetString("SixName", name);
        }
        PlayerPrefs.SetInt("SixWeHaveTheName", 1);

    }

    public  void PlayB()
    {
        // With int bounds the upper value is excluded, so randomstage is 1 to 7 and each of XQs1
        // to XQs7 has a one-in-seven chance.
        randomstage = Random.Range(1, 8);
        if (randomstage == 1)
        {
            SceneManager.LoadScene("XQs1");
        }
        else if (randomstage == 2)
        {
            SceneManager.LoadScene("XQs2");
        }
        else if (randomstage == 3)
        {
            SceneManager.LoadScene("XQs3");
        }
        else if (randomstage == 4)
        {
            SceneManager.LoadScene("XQs4");
        }
        else if (randomstage == 5)
        {
            SceneManager.LoadScene("XQs5");
        }
        else if (randomstage == 6)
        {
            SceneManager.LoadScene("XQs6");
        }
        else if (randomstage == 7)
        {
            SceneManager.LoadScene("XQs7");
        }
        else if (randomstage == 8)
        {
            SceneManager.LoadScene("XQs7");
        }
        
    }

    public void OnBack()
    {
        // Destroying the music singleton first lets the start scene's BGMusic become the new
        // instance instead of destroying itself.
        Destroy(BGMusic.instance.gameObject);
        // UITpyeAppear picks the start screen to return to: 1 loads GameStart1 and 2 loads
        // GameStart2.
        if (GlobalValue.UITpyeAppear == 1)
        {
            SceneManager.LoadScene("GameStart1");
        }
        else if (GlobalValue.UITpyeAppear == 2)
        {
            SceneManager.LoadScene("GameStart2");
        }
       
    }

}
