/*
 * Moves the player on the x–z plane from joystick input once the game has started. Grow and Small
 * scale the body, with a matching camera zoom.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerControl : MonoBehaviour
{
    public MNJoystick joystick;

    private Rigidbody rb;

    public float Speed;
    public float RotationSpeed;

    void Start()
    {
        joystick = FindObjectOfType<MNJoystick>();
        rb = GetComponent<Rigidbody>();

    }


    public void Grow()
    {
        transform.DOScale(transform.localScale.x * 1.02f, 0.2f);
        Camera.main.GetComponent<MNCameraFollow>().CameraSize = Camera.main.GetComponent<MNCameraFollow>().CameraSize * 1.019f;
    }
    public void Small()
    {
        // These factors are the reciprocals of Grow's (1/1.02 and 1/1.019), so one Small undoes
        // one Grow.
        transform.DOScale(transform.localScale.x * 0.98039216f, 0.2f);
        Camera.main.GetComponent<MNCameraFollow>().CameraSize = Camera.main.GetComponent<MNCameraFollow>().CameraSize * 0.98135424f;
    }

    private void FixedUpdate()
    {
        if (MNGlobal.gameStart)
        {
            // The y velocity is kept so gravity still acts.
            rb.velocity = new Vector3(joystick.Horizontal * Speed, rb.velocity.y, joystick.Vertical * Speed);
        }
        else
        {
            rb.velocity = Vector3.zero;
        }
    }
}
