/*
 * Shrinks the attached object to 90% scale while the pointer is over it and restores full scale
 * when the pointer leaves. The click, down and up handlers are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ButtonKongzhi : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerEnter(PointerEventData eventdata)

    {

        // The scale is set to a fixed value rather than multiplied, so repeated enter events never
        // shrink it further.
        transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

    }



    public void OnPointerExit(PointerEventData eventdata)

    {
        transform.localScale = new Vector3(1f, 1f, 1f);

    }



    public void OnPointerClick(PointerEventData eventdata)

    {


    }



    public void OnPointerDown(PointerEventData eventdata)

    {

    }



    public void OnPointerUp(PointerEventData eventdata)

    {
    }


}
