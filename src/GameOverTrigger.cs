using UnityEngine;

// The finish line (LEVEL_COMPLETED) or a fall zone (FELL_DOWN) of a level.
public class GameOverTrigger : MonoBehaviour {
	public GameOverCondition condition;
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.CompareTag("Player"))
		{
			if(condition == GameOverCondition.LEVEL_COMPLETED)
			{
				GameManager.instance.isLevelCompleted = true;
				GameManager.instance.data.levels[VehicleSelectionScript.levelIndex].isLevelCompleted = true;
			}
			GameManager.instance.GameOver(condition);
		}
	}
}
