/*
 * Destroys its object once the attached particle system has no live particles left.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{

    ParticleSystem ps;

    void Start()
    {


        ps = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        if (ps)
        {
            if (!ps.IsAlive())
            {
                Destroy(gameObject);
            }
        }
    }
}
