/*
 * Serializable save root: total earnings, the unlocked level (starting at 1), and the per-vehicle
 * and per-level data lists.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    public float totalEarning;
    public int unlockedLevel=1;
    public List<VehiclesData> vehiclesData = new List<VehiclesData>();
    public List<LevelsData> levels = new List<LevelsData>();
}
