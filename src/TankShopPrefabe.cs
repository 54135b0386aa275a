/*
 * Serializable shop entry for one tank: name, spawned prefab, price and combat stats.
 */
using UnityEngine;

[System.Serializable]
public class TankShopPrefabe  {

    public string TankName;
    public GameObject TankPrefabe;
    public int TankPrice;
    public float TankFullHealth;
    public float TankFireRate;
    public float TankFireRang;
}
