/*
 * Per-character lock flag that starts locked until LockManager applies the saved values.
 */
using UnityEngine;

public class PlayerLock : MonoBehaviour
{
    public bool isLock = true;
}
