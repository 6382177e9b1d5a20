/*
 * Sets the particle start colour to the parent SpriteRenderer's colour once, at start.
 */
using UnityEngine;

public class ParticleSystemColor : MonoBehaviour
{
    private void Start()
    {
        var main = GetComponent<ParticleSystem>().main;
        main.startColor = transform.parent.GetComponent<SpriteRenderer>().color;
    }
}
