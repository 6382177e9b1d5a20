using UnityEngine;

public class FixRotation : MonoBehaviour
{
    public GameObject HJ;


    private void Awake()
    {
    }

    void Update()
    {
        Vector3 Button = transform.InverseTransformPoint(transform.position);
    }
}
