/*
 * Serializable level records: each level holds distance and time targets, completion and unlock
 * flags, recorded inputs, and missions with their own distance, time and inputs.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelsData
{
    public string levelName;
    public float maxDistance;
    public float minmumTime;
    public bool isLevelCompleted;
    public bool islevelUnlocked;
    public InputSaveScript inputs;
    public List<LevelsMissionScript> levelMission = new List<LevelsMissionScript>();
}
[System.Serializable]
public class LevelsMissionScript
{
    public string missionName;
    public float distance;
    public float missionTime;
    public InputSaveScript inputs;
}
