/*
 * Holds the game-start flag and periodically re-sorts OurPlayers by collected followers, so the
 * ranking label can read the leader from the end of the array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FSGlobal : MonoBehaviour
{
    public static bool gamestart;
    public GameObject[] OurPlayers;
    private List<GameObject> turnList = new List<GameObject>();
    private int count;

    // Use this for initialization
    void Start()
    {
        gamestart = false;
    }

    /// <summary>
    /// Sorts in ascending order of NextSlot and ranks destroyed entries lowest, so nulls gather at
    /// the front and the top collector lands last.
    /// </summary>
    int rankcomparison(GameObject a, GameObject b)
    {
        if (a == null)
        {
            if (b == null)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        if (b == null)
        {
            return 1;
        }
        int scorea = a.GetComponent<ControlScript>().NextSlot;
        int scoreb = b.GetComponent<ControlScript>().NextSlot;
        return scorea.CompareTo(scoreb);
    }

    void Update()
    {
        // count climbs from 0 to 60 over 60 frames, and the 61st frame sorts and resets it, so one
        // sort happens every 61 frames.
        if (count < 60)
        {
            count = count + 1;
        }
        else
        {
            Array.Sort(OurPlayers, rankcomparison);
            count = 0;
        }
    }
}
