/*
 * Controls an on-screen indicator built from an Image on this object and a Text below it, letting
 * callers recolour it, show a floored distance, rotate the label and switch it on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class LIndicator : MonoBehaviour {

    private Image indicatorImage;
    private Text distanceText;

    public bool Active
    {
        get { return transform.gameObject.activeInHierarchy; }
    }

    void Awake()
    {
        indicatorImage = transform.GetComponent<Image>();
        distanceText = transform.GetComponentInChildren<Text>();
    }

    public void SetImageColor(Color color)
    {
        indicatorImage.color = color;
    }

    public void SetDistanceText(float value)
    {
        // Rounds down to whole metres, so 12.7 shows "12 m"; any negative value clears the label
        // instead.
        distanceText.text = value >= 0 ? Mathf.Floor(value) + " m" : string.Empty;
    }

    public void SetTextRotation(Quaternion rotation)
    {
        distanceText.rectTransform.rotation = rotation;
    }

    public void Activate(bool value)
    {
        transform.gameObject.SetActive(value);
    }
}
