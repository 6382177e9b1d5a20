/*
 * In the podium scene, reads three avatar names from PlayerPrefs and spawns the matching prefab
 * for first, second and third place. A name that is missing or matches no prefab spawns nothing
 * for that place.
 */
using UnityEngine;

public class PaudiamInstantiation : MonoBehaviour {

    // Start is called before the first frame update

    public GameObject Chr_v001Avatar;
    /// <summary>
    /// Each field pairs with the name compared against it. That name is an Animator avatar name,
    /// such as the one PDPlayerMovement saves under OurPlayerAvatar.
    /// </summary>
    public GameObject Chr_v002Avatar;
    public GameObject Chr_v003Avatar;
    public GameObject Chr_v004Avatar;
    public GameObject Chr_v005Avatar;
    public GameObject Chr_v006Avatar;



    void Start()
    {
        // First place uses the prefab's own position and rotation.
        if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v001Avatar" )
        {
            Instantiate(Chr_v001Avatar);
        }
        else if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v002Avatar")
        {
            Instantiate(Chr_v002Avatar);
        }
        else if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v003Avatar")
        {
            Instantiate(Chr_v003Avatar);
        }
        else if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v004Avatar")
        {
            Instantiate(Chr_v004Avatar);
        }
        else if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v005Avatar")
        {
            Instantiate(Chr_v005Avatar);
        }
        else if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v006Avatar")
        {
            Instantiate(Chr_v006Avatar);
        }
        // Second place spawns at (-5.18, -5.87, -2.3), turned 180 degrees about Y.
        if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v001Avatar" )
        {
            Instantiate(Chr_v001Avatar,new Vector3(-5.18f, -5.87f, -2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v002Avatar" )
        {
            Instantiate(Chr_v002Avatar, new Vector3(-5.18f, -5.87f, -2.3f), Quaternion.Euler(0, 180, 0));
        }
        else if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v003Avatar") 
        {
            Instantiate(Chr_v003Avatar, new Vector3(-5.18f, -5.87f, -2.3f), Quaternion.Euler(0, 180, 0));
        }
        else if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v004Avatar" )
        {
            Instantiate(Chr_v004Avatar, new Vector3(-5.18f, -5.87f, -2.3f), Quaternion.Euler(0, 180, 0));
        }
        else if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v005Avatar" )
        {
            Instantiate(Chr_v005Avatar, new Vector3(-5.18f, -5.87f, -2.3f), Quaternion.Euler(0, 180, 0));
        }
        else if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v006Avatar")
        {
            Instantiate(Chr_v006Avatar, new Vector3(-5.18f, -5.87f, -2.3f), Quaternion.Euler(0, 180, 0));
        }

        // Third place spawns at (6.32, -8.55, -2.3), also turned 180 degrees.
        if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v001Avatar")
        {
            Instantiate(Chr_v001Avatar, new Vector3(6.32f, -8.55f, -2.3f), Quaternion.Euler(0, 180, 0));
        }
        else if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v002Avatar")
        {
            Instantiate(Chr_v002Avatar, new Vector3(6.32f, -8.55f, -2.3f), Quaternion.Euler(0, 180, 0));
        }
        else if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v003Avatar")
        {
            Instantiate(Chr_v003Avatar, new Vector3(6.32f, -8.55f, -2.3f), Quaternion.Euler(0, 180, 0));
        }
        else if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v004Avatar")
        {
            Instantiate(Chr_v004Avatar, new Vector3(6.32f, -8.55f, -2.3f), Quaternion.Euler(0, 180, 0));
        }
        else if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v005Avatar")
        {
            Instantiate(Chr_v005Avatar, new Vector3(6.32f, -8.55f, -2.3f), Quaternion.Euler(0, 180, 0));
        }
        else if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v006Avatar")
        {
            Instantiate(Chr_v006Avatar, new Vector3(6.32f, -8.55f, -2.3f), Quaternion.Euler(0, 180, 0));
        }
    }
}
