/*
 * Shop entry pairing a car id and price with its scene object.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class ShopCarData
{
    public string CarId;
    public int CarPrice;
    public GameObject CarObj;
}
