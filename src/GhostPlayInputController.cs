/*
 * Replays recorded throttle and brake input for a ghost car. For a ghost, Start takes the input
 * record from GameManager, checks every 0.1 s until the game has started, then steps through the
 * record, exposing each entry as gasInput or breakinput and holding it for that entry's duration.
 * Cars that are not ghosts lose their RCC_AICarController instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SickscoreGames.HUDNavigationSystem;

public class GhostPlayInputController : MonoBehaviour
{
    public bool isGhostPlayer;
    [HideInInspector]
    public bool gasInput;
    [HideInInspector]
    public bool breakinput;

    InputSaveScript inputData;


    // Start is called before the first frame update
    void Start()
    {
        if (isGhostPlayer)
        {
            inputData = GameManager.instance.inputData;
            StartCoroutine(waitToStartCoroutine());
        }
        else
        {
            DestroyImmediate(GetComponent<RCC_AICarController>());
        }
    }

    IEnumerator waitToStartCoroutine()
    {
        do
        {
            yield return new WaitForSeconds(0.1f);
        } while (!GameManager.instance.isGameStarted);
        StartCoroutine(GhostReplayCoroutine());
    }

    IEnumerator GhostReplayCoroutine()
    {
        for (int i = 0; i < inputData.differnece.Count; i++)
        {
            if (inputData.controlInput[i] == 0)
            {
                gasInput = false;
                breakinput = false;
            }
            else if (inputData.controlInput[i] > 0)
            {
                gasInput = true;
                breakinput = false;
            }
            else if (inputData.controlInput[i] < 0)
            {
                gasInput = false;
                breakinput = true;
            }
            // Example: controlInput {1, 0, -1} with differnece {2, 0.5, 1} gives gas for 2 s and
            // neither input for 0.5 s, and the last entry is forced to neutral for its 1 s.
            if (i == inputData.differnece.Count - 1)
            {
                gasInput = false;
                breakinput = false;
            }
            yield return new WaitForSeconds(inputData.differnece[i]);
        }
    }

}
