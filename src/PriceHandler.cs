/*
 * Holds the character price that Global's SetPrices writes and Buy reads.
 */
using UnityEngine;

public class PriceHandler : MonoBehaviour {

    public int CurrentCharPrice=200;

}
