/*
 * Gives an object two short effects. Force flings it in a random diagonal direction with spin,
 * then stops it and enables its SphereCollider. look makes it face its parent for 0.3 s.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RotateAroundParent : MonoBehaviour
{
    public bool lookat;
    Rigidbody rb;
    private void Start()
    {
   
        rb = GetComponent<Rigidbody>();


    }
    public void look()
    {

        StartCoroutine("looking");
    }
    public void Force()
    {
        StartCoroutine("Fo");
        




    }
    IEnumerator Fo()
    {
        transform.DOScale(1, 0);
        // The integer Random.Range excludes its upper bound, so randomside is 1–4. These map to
        // the quadrants +x+z, +x−z, −x−z and −x+z, with positive spin for 1 and 4 and negative
        // spin for 2 and 3.
        int randomside = Random.Range(1, 5);
        if (randomside == 1)
        {
            rb.velocity = new Vector3(Random.Range(5f, 20f), 0f, Random.Range(5f, 15f));
            rb.angularVelocity = new Vector3(0, Random.Range(50f, 100f), 0);
        }
        else if (randomside == 2)
        {
            rb.velocity = new Vector3(Random.Range(10f, 20f), 0f, Random.Range(-15f, -20f));
            rb.angularVelocity = new Vector3(0, Random.Range(-50f, -100f), 0);
        }
        else if (randomside == 3)
        {
            rb.velocity = new Vector3(Random.Range(-5f, -20f), 0f, Random.Range(-5f, -15f));
            rb.angularVelocity = new Vector3(0, Random.Range(-50f, -100f), 0);
        }
        else if (randomside == 4)
        {
            rb.velocity = new Vector3(Random.Range(-10f, -20f), 0f, Random.Range(15f, 20f));
            rb.angularVelocity = new Vector3(0, Random.Range(50f, 100f), 0);
        }
        // The wait is in real time, so the fling lasts 0.4–0.6 s whatever the time scale.
        yield return new WaitForSecondsRealtime(Random.Range(0.4f, 0.6f));
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<SphereCollider>().enabled = true;
    }
    IEnumerator looking()
    {
        transform.DOScale(1, 0);
        lookat = true;
        yield return new WaitForSecondsRealtime(0.3f);
        lookat = false;


    }
    private void Update()
    {
        
        // The parent check lets a detached object skip facing without error.
        if (lookat && transform.parent != null)
        {
            transform.LookAt(transform.parent.gameObject.transform);
        }

    }
}
