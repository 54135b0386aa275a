/*
 * Serializable shop entry for a turret over three levels, each with its own prefab, name, cost,
 * power and money values and health, plus audio names for build, explosion, sell and upgrade. Shop
 * reads only the level-one name and cost, and that name must match one of Shop's literals.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TurretShopPrefabe
{
    public string BuildAudio;
    public string EXPAudio;
    public string SellAudio;
    public string UpgradeAudio;

    public GameObject Level1TurretPrefabe;
    public string Level1TurretName;
    public int Level1TurretCost;
    public int Level1TurretUsedPower;
    public int Level1TurretGeneratorPower;
    public int Level1TurretMoneyContaner;
    public int Level1TurretFullHealth;

    public GameObject Level2TurretPrefabe;
    public string Level2TurretName;
    public int Level2TurretCost;
    public int Level2TurretUsedPower;
    public int Level2TurretGeneratorPower;
    public int Level2TurretMoneyContaner;
    public int Level2TurretFullHealth;

    public GameObject Level3TurretPrefabe;
    public string Level3TurretName;
    public int Level3TurretCost;
    public int Level3TurretUsedPower;
    public int Level3TurretGeneratorPower;
    public int Level3TurretMoneyContaner;
    public int Level3TurretFulHealth;
}
