/*
 * Spins the menu ring every frame and lays its children evenly on a circle around it. The ring is
 * pulled in at rest and spread out while the mouse button is held, and each child faces the
 * centre.
 */
using UnityEngine;

public class MainMenuChar : MonoBehaviour
{
    private int i;
    public GameObject Circle;
    public float rotationSpeed;
    public GameObject PsKill;

    int numberOfObjects = 10;
    public float radius = 4f;

    private void Start()
    {
        for (int i = 0; i <= transform.childCount - 1; i++)
        {
            // Children are spaced 2π/childCount apart: with 5 children that is 72° each, and at
            // radius 4 the rest ring is 4/1.5 ≈ 2.67.
            float angle = i * Mathf.PI * 2f / transform.childCount;
            Vector3 pos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius / 1.5f;
            transform.GetChild(i).transform.localPosition = pos;
            // Each child needs a child of its own, whose tilt differs between the rest and pressed
            // layouts.
            transform.GetChild(i).GetChild(0).transform.localRotation = Quaternion.Euler( 90, 180, 0);
            transform.GetChild(i).transform.LookAt(gameObject.transform);
        }

    }
    private void ButtonDown()
    {
        for (int i = 0; i <= transform.childCount - 1; i++)
        {
            float angle = i * Mathf.PI * 2f / transform.childCount;
            Vector3 pos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius;
            transform.GetChild(i).transform.localPosition = pos;
            transform.GetChild(i).GetChild(0).transform.localRotation = Quaternion.Euler(90, -90, 0);
            transform.GetChild(i).transform.LookAt(gameObject.transform);
        }

    }
    private void ButtonUp()
    {
        for (int i = 0; i <= transform.childCount - 1; i++)
        {
            float angle = i * Mathf.PI * 2f / transform.childCount;
            Vector3 pos = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * radius / 1.5f;
            transform.GetChild(i).transform.localPosition = pos;
            transform.GetChild(i).GetChild(0).transform.localRotation = Quaternion.Euler(90, 180, 0);
            transform.GetChild(i).transform.LookAt(gameObject.transform);
        }

    }
    void Update()
    {
        // Rotation is rotationSpeed degrees per frame, so its rate follows the frame rate.
        transform.Rotate(new Vector3(0, rotationSpeed, 0));
        // Release is checked first, so if both happen in one frame only ButtonUp runs.
        if (Input.GetMouseButtonUp(0))
        {
            ButtonUp();
        }
        else if (Input.GetMouseButtonDown(0))
        {
            ButtonDown();
        }
    }

}
