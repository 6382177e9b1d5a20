/*
 * Component holding an inspector-assigned GameObject reference in HJ.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour
{
    public GameObject HJ;


    private void Awake()
    {
    }

    void Update()
    {
        transform.InverseTransformPoint(transform.position);
    }
}
