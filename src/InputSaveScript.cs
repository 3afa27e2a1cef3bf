/*
 * Serializable input recording kept as parallel lists; GhostPlayInputController reads each
 * controlInput sign together with its differnece duration.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class InputSaveScript
{
    public List<float> startTime = new List<float>();
    public List<float> endTime = new List<float>();
    public List<float> differnece = new List<float>();
    public List<int> controlInput = new List<int>();
}
