/*
 * Records race and brake presses as timed segments. saveTimer counts time from the first touch or
 * click. Each button release logs a segment with input 1 for race or -1 for brake, and idle time
 * with both buttons up is logged as input 0 when the next press comes. The four lists stay in
 * step, one entry per segment, and Inputs hands them to GameManager for saving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class VehicleInputManager : MonoBehaviour
{


    public static VehicleInputManager instance;
    public List<float> startTime = new List<float> ();
    public List<float> endTime = new List<float> ();
    public List<float> differnece = new List<float> ();
    public List<int> controlInput = new List<int> ();
    public bool isPointerUpRaceButton = true;
    public bool isPointerUpBrakeButton = true;
    private bool isValueAddedPointerUpRaceButton;
    private bool isValueAddedPointerUpBrakeButton;
    public float saveTimer;
    private float startingTime;
    private float endingTime;
    public bool isGameStarted;
    private float diff;
    RCC_MobileButtons mobileButtons;
    string path;

    InputSaveScript input = new InputSaveScript();




    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// The returned object holds these same list instances, not copies, so segments recorded later
    /// also appear in it.
    /// </summary>
    public InputSaveScript Inputs()
    {
        input.startTime = startTime;
        input.endTime = endTime;
        input.differnece = differnece;
        input.controlInput = controlInput;
        return input;
    }
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            GameManager.instance.isGameStarted = true;
        }
        if (GameManager.instance.isGameStarted)
        {
            saveTimer += Time.deltaTime;
        }
        // diff grows whenever neither button is held, including before the first press.
        if ((isPointerUpRaceButton && isPointerUpBrakeButton))
        {
            diff += Time.deltaTime;
        }
    }

    void InputZeroFun()
    {
        // The first idle gap is never logged because there is no earlier segment to start from,
        // though diff is still cleared. For example, race held from 1.0 to 2.5 and then a brake
        // press at 4.0 logs start 2.5, end 4.0, input 0, with diff as the length.
        if (endTime.Count > 0)
        {
            startTime.Add(endTime[endTime.Count - 1]);
            endTime.Add(saveTimer);
            differnece.Add(diff);
            controlInput.Add(0);
        }
        diff = 0;
    }
    public void CalculateDiffernceAndAddIntoList(int inputValue)
    {
        startTime.Add(startingTime);
        endTime.Add(endingTime);
        differnece.Add(endingTime - startingTime);
        controlInput.Add(inputValue);
    }
    public void OnPointerUPRaceButton()
    {
        isPointerUpRaceButton = true;
        if (isValueAddedPointerUpRaceButton)
        {
            isValueAddedPointerUpRaceButton = false;
            endingTime = saveTimer;
            CalculateDiffernceAndAddIntoList(1);
        }
    }

    public void OnPointerDownRaceButton()
    {

        // The flag keeps startingTime from the first press until release. startingTime is shared
        // with the brake button.
        if (!isValueAddedPointerUpRaceButton)
        {
            startingTime = saveTimer;
            isValueAddedPointerUpRaceButton = true;
        }
        isPointerUpRaceButton = false;
        if (diff > 0)
        {
            InputZeroFun();
        }

    }
    public void OnPointerUPBreakButton()
    {
        isPointerUpBrakeButton = true;
        if (isValueAddedPointerUpBrakeButton)
        {
            isValueAddedPointerUpBrakeButton = false;
            endingTime = saveTimer;
            CalculateDiffernceAndAddIntoList(-1);
        }
    }
    public void OnPointerDownBreakButton()
    {
        if (!isValueAddedPointerUpBrakeButton)
        {
            startingTime = saveTimer;
            isValueAddedPointerUpBrakeButton = true;
        }
        isPointerUpBrakeButton = false;
        if (diff > 0)
        {
            InputZeroFun();
        }
    }
}
