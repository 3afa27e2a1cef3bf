/*
 * Declares an empty serializable class with no fields or members.
 */
using UnityEngine;

[System.Serializable]
public class Mission
{
}
