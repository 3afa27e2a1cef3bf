/*
 * Serializable scene references for one level, which GameManager looks up by level index.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfoScript  {

	public string levelName;
	public Transform playerStartingPoint;
	public Transform levelEndingPoint;
	public Transform ghostPlayerStartingPoint;
	public GameObject levelPath;
}
