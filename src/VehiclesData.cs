/*
 * Saved per-vehicle state: unlock status, price, colour, upgrade counts, and an Engine whose
 * values GameManager.AssignValues copies into the car controller at spawn. Each Upgrade method
 * adds its amount to one engine value.
 */
using UnityEngine;


[System.Serializable]
public class VehiclesData
{
    public Engine engineValues;
    public bool isUnlocked;
    public float price;
    public string colorHex;
    public float engineUpgradeCount;
    public float speedUpgradeCount;
    public float brakeUpgradeCount;

}
[System.Serializable]
public class Engine
{
    public Engine()
    {
        minRPM = 0;
        maxRpm = 0;
        maxSpeed = 0;
        maxEngineTorque = 0;
        brakeTorque = 0;
    }
    public float minRPM;
    public float maxRpm;
    public float maxSpeed;
    public float maxEngineTorque;
    public float brakeTorque;

    public void UpgradeEngine(int amount)
    {

        maxEngineTorque += amount;
    }
    public void UpgradeBrake(int amount)
    {
        brakeTorque += amount;
    }
    public void UpgrademaxSpeed(int amount)
    {
        maxSpeed += amount;
    }
}
