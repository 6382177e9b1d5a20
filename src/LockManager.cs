/*
 * Loads lock states for six characters from the PlayerPrefs keys "1" to "6". It applies each one
 * to the PlayerLock of the playGroup child with the same name. It also exposes the lock panel
 * through a static field for PDDisableChar.
 */
using System.Collections.Generic;
using UnityEngine;

public class LockManager : MonoBehaviour
{
    public Transform playGroup;

    public GameObject Llock;

    public static GameObject WLock;

    private Dictionary<string, int> playisLockDic = new Dictionary<string, int>();

    private void Awake()
    {
        // Character 1 defaults to 0, which means unlocked, and the others default to 1; any value
        // above 0 counts as locked.
        playisLockDic.Add("1", PlayerPrefs.GetInt("1", 0));
        playisLockDic.Add("2", PlayerPrefs.GetInt("2", 1));
        playisLockDic.Add("3", PlayerPrefs.GetInt("3", 1));
        playisLockDic.Add("4", PlayerPrefs.GetInt("4", 1));
        playisLockDic.Add("5", PlayerPrefs.GetInt("5", 1));
        playisLockDic.Add("6", PlayerPrefs.GetInt("6", 1));
        WLock = Llock;
    }

    private void Start()
    {
        foreach (Transform item in playGroup)
        {
            // A child whose name is not one of the six keys throws KeyNotFoundException.
            item.GetComponent<PlayerLock>().isLock = playisLockDic[item.name] > 0;
        }
    }
}
