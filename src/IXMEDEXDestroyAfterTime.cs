/*
 * On a left mouse click, shows Fjoy and ObjImage1, hides ObjText1, then destroys this object's
 * parent, or the object itself when it has none; all three references must be assigned.
 */
using UnityEngine;
using DG.Tweening;

public class IXMEDEXDestroyAfterTime : MonoBehaviour
{
    public GameObject Fjoy;
    public GameObject ObjText1;
    public GameObject ObjImage1;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {



        if (Input.GetMouseButtonDown(0))
        {


            Fjoy.SetActive(true);

            ObjText1.SetActive(false);

            ObjImage1.SetActive(true);

            if (transform.parent == null)
            {

                Destroy(gameObject);


            }

            else
            {

                // Destroying the parent also removes this object with it.
                Destroy(transform.parent.gameObject);


            }






        }



    }
}
