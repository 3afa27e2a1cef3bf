/*
 * Runs one gameplay level. Start loads saved data, takes the level and vehicle from
 * VehicleSelectionScript's statics, activates the environment, spawns the player and ghost
 * vehicles, applies saved engine values and picks the recorded inputs to follow. While started,
 * not paused and not over, each frame drains fuel and updates the distance and timer text.
 * GameOver is where a run ends: it fills the result panel, stores the run among the level's
 * missions, ranks it, saves, and then sets the cause-specific message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public List<GameObject> playerVehicles;
	public List<GameObject> ghostVehciles;
	public List<LevelInfoScript> levelInfo = new List<LevelInfoScript>();
	public List<Image> colorChangeImages;
	public List<Color> uiColor;
	public GameObject gameOver;
	public GameObject carControls;
	public GameObject coinsDisplayPrefab;
	public GameObject loading;
	public GameObject nextButton;
	public Slider fuelSlider;
	public Text distanceText;
	public Text timeText;
	public Text coinsCounter;
	[HideInInspector] public bool isPause;
	[HideInInspector] public bool isGameStarted;
	[HideInInspector] public bool isGameOver;
	public PlayerData data;
	[HideInInspector] public InputSaveScript inputData;
	[HideInInspector] public bool isLevelCompleted;
	[HideInInspector] public int coins;
	public GameOver gameOverObjects;
	public EnvoirnemtSetting envoienmentSetting;
	Image fuelImage;
	Transform player;
	int vehicleIndex;
	int playerPosition;
	int position;
	private int levelIndex = 6;
	float maxDistance;
	float distance;
	float levelTime;
	string path;
	public int envoirnmentIndex;
	public GameObject coinsSprites;
	Text coinsText;
	public int missionIndex;
	SmoothFollowCSharp smoothFollow;

	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		Time.timeScale = 1;
		isPause = false;

		data = DataManager.instance.Load();
		ChangeImageColor();

		Initialize();


	}



	void Update()
	{
		// Play starts only after VehicleInputManager sets isGameStarted on the first touch or
		// click. It stops on pause or game over.
		if (!isGameOver && !isPause && isGameStarted)
		{
			CalculateFuel();
			CalculateDistance();
			levelTime += Time.deltaTime;
			TimeCalculations();
		}


	}
	/// <summary>
	/// Order matters here: the indices must be read before SetEnvironment and InstantiatePlayer use
	/// them, and smoothFollow must be found before InstantiatePlayer sets its target.
	/// </summary>
	void Initialize()
	{

		levelIndex = VehicleSelectionScript.levelIndex;
		vehicleIndex = VehicleSelectionScript.vehicleIndex;
		// Three levels share each environment. For example, level 4 gives 4 / 3 = 1 by integer
		// division.
		envoirnmentIndex = levelIndex / 3;
		SetEnvironment();
		coinsText = coinsDisplayPrefab.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>();
		fuelImage = fuelSlider.transform.GetChild(1).GetChild(0).GetComponent<Image>();
		smoothFollow = Camera.main.GetComponent<SmoothFollowCSharp>();
		coinsCounter.text = coins.ToString();
		InstantiatePlayer();
		CheckMaxDistance();





	}
	void InstantiatePlayer()
	{
		// player is set before AssignValues, which reads its controller. The ghost uses the same
		// vehicleIndex with its own start point.
		GameObject currentPlayer = Instantiate(playerVehicles[vehicleIndex], levelInfo[levelIndex].playerStartingPoint.transform.position, levelInfo[levelIndex].playerStartingPoint.rotation);
		player = currentPlayer.transform;
		AssignValues();
		Instantiate(ghostVehciles[vehicleIndex], levelInfo[levelIndex].ghostPlayerStartingPoint.position, levelInfo[levelIndex].ghostPlayerStartingPoint.rotation);


		smoothFollow.target = player.GetChild(0);
		levelInfo[levelIndex].levelPath.transform.parent.gameObject.SetActive(true);
		levelInfo[levelIndex].levelPath.SetActive(true);


	}
	void AssignValues()
	{
		RCC_CarControllerV3 carController = player.GetComponent<RCC_CarControllerV3>();
		// Engine values come from the saved per-vehicle data, so upgrades stored in PlayerData
		// apply to every run.
		carController.minEngineRPM = data.vehiclesData[vehicleIndex].engineValues.minRPM;
		carController.maxEngineRPM = data.vehiclesData[vehicleIndex].engineValues.maxRpm;
		carController.engineTorque = data.vehiclesData[vehicleIndex].engineValues.maxEngineTorque;
		carController.brakeTorque = data.vehiclesData[vehicleIndex].engineValues.brakeTorque;
		carController.maxspeed = data.vehiclesData[vehicleIndex].engineValues.maxSpeed;
	}

	void SetEnvironment()
	{
		envoienmentSetting.envoirnments[envoirnmentIndex].SetActive(true);
	}
	void TimeCalculations()
	{
		TimeSpan timeSpan = TimeSpan.FromSeconds(levelTime);
		// For example, 75.25 seconds shows as "01 : 15 : 250".
		string fancyTime = string.Format("{0:d2} : {1:D2} : {2:D3}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
		timeText.text = "Time :" + fancyTime;
	}

	void CalculateDistance()
	{
		distance = Vector3.Distance(levelInfo[levelIndex].playerStartingPoint.position, player.transform.position);

		if (distance >= 0)
		{
			distanceText.text = ((int)distance) + "m";
		}
	}

	void CalculateFuel()
	{
		// The slider drains one unit per second of scaled time, so its maxValue is the fuel time
		// in seconds. The bar shades from green when full to red when empty, and half full gives
		// the midpoint colour.
		fuelSlider.value -= Time.deltaTime;
		fuelImage.color = Color.Lerp(Color.red, Color.green, fuelSlider.value / fuelSlider.maxValue);
		if (fuelSlider.value <= 0)
		{
			GameOver(GameOverCondition.NO_FUEL);
		}
	}
	public void SaveInput()
	{
		data.levels[levelIndex].levelMission[missionIndex].inputs = VehicleInputManager.instance.Inputs();
		data.levels[levelIndex].levelMission[missionIndex].missionTime = levelTime;
		data.levels[levelIndex].levelMission[missionIndex].distance = distance;
		data.levels[levelIndex].levelMission[missionIndex].missionName = ((int)distance) + "m";
		DataManager.instance.Save(data);

	}
	public void ChangeColor()
	{

	}

	/// <summary>
	/// With exactly three stored missions, the first is the target. Otherwise the scan keeps any
	/// mission at least as far as both the current and the level's best, or else falls back to the
	/// level best and its inputs. For example, missions at 100, 250, 180 and 90 m with a level best
	/// of 200 m: 100 loses and takes 200, 250 wins, and the rest lose, leaving 250.
	/// </summary>
	public void CheckMaxDistance()
	{
		if (data.levels[levelIndex].levelMission.Count == 3)
		{

			maxDistance = data.levels[levelIndex].levelMission[0].distance;
			inputData = data.levels[levelIndex].levelMission[0].inputs;


		}
		else
		{
			for (int i = 0; i < data.levels[levelIndex].levelMission.Count; i++)
			{
				if (data.levels[levelIndex].levelMission[i].distance >= Math.Max(maxDistance, data.levels[levelIndex].maxDistance))
				{
					maxDistance = data.levels[levelIndex].levelMission[i].distance;
					inputData = data.levels[levelIndex].levelMission[i].inputs;

				}
				else if (data.levels[levelIndex].maxDistance > maxDistance)
				{
					maxDistance = data.levels[levelIndex].maxDistance;
					inputData = data.levels[levelIndex].inputs;

				}
			}
		}
		Debug.Log(maxDistance);
	}

	public void Home()
	{
		SceneManager.LoadScene("MainMenu");
	}

	public void AddCoins(int amount, Vector3 coinsPosition)
	{

		// The floating coin display moves to where the coins were collected and its animation
		// restarts, while coinsCounter shows the running total.
		coins += amount;
		coinsDisplayPrefab.SetActive(true);
		coinsDisplayPrefab.transform.position = coinsPosition;
		coinsDisplayPrefab.GetComponent<Animator>().Play(0);
		coinsText.text = "+" + amount;
		coinsCounter.text = coins.ToString();
	}
	/// <summary>
	/// Setting isGameOver stops the fuel, distance and timer updates in Update. SaveGameAtGameOver
	/// runs before the per-cause handler, and NONE keeps the camera following the vehicle.
	/// </summary>
	public void GameOver(GameOverCondition cond)
	{
		gameOver.SetActive(true);
		carControls.SetActive(false);
		gameOverObjects.levelCoinsText.text = "coins:" + coins.ToString();
		TimeSpan timeSpan = TimeSpan.FromSeconds(levelTime);
		string fancyTime = string.Format("{0:D2} : {1:D2}", timeSpan.Minutes, timeSpan.Seconds);

		gameOverObjects.levelTimeText.text = fancyTime;

		isGameOver = true;
		SaveGameAtGameOver();
		if (cond != GameOverCondition.NONE)
		{

			smoothFollow.target = null;
		}
		switch (cond)

		{
			case GameOverCondition.FELL_DOWN: FellDown(); break;
			case GameOverCondition.LEVEL_COMPLETED: LevelCompleteFun(); break;
			case GameOverCondition.NO_FUEL: NoFuel(); break;
			case GameOverCondition.VEHICLE_DESTROYED: LevelFailed(); break;
		}
	}

	void LevelCompleteFun()
	{
		isGameOver = true;
		gameOverObjects.gameOverCondtinText.text = "Level Completed";
		// Levels 0 to 5 unlock the next one; level 6 and above unlock nothing.
		if (levelIndex < 6)
		{
			data.levels[levelIndex + 1].islevelUnlocked = true;

		}


		nextButton.SetActive(true);
		// The vehicle is removed after five seconds. Data is saved again because the unlock comes
		// after SaveGameAtGameOver has already saved.
		Destroy(player.gameObject, 5);
		DataManager.instance.Save(data);
	}


	void FellDown()
	{

		isGameOver = true;
		gameOverObjects.gameOverCondtinText.text = "You Fell Down";

	}

	void LevelFailed()
	{
		isGameOver = true;

		gameOverObjects.gameOverCondtinText.text = "Vehicle Destroyed";
	}

	/// <summary>
	/// Builds the result board from four mission entries, where entry 3 holds the player's run.
	/// Entries 0 and 1 show distance, entry 2 shows time at the top, and entry 3 starts last. For
	/// example, entries at 100 and 200 m with the player at 150 m: only entry 0 is beaten, so
	/// position is 2 and the rank shows 3.
	/// </summary>
	void CheckGameOverPosition()
	{
		position = 3;
		for (int i = 0; i < 2; i++)
		{
			gameOverObjects.positionText[i].text = ((int)data.levels[levelIndex].levelMission[i].distance) + "m";
			gameOverObjects.positionText[i].transform.parent.SetSiblingIndex(3 - i);
			// i runs 0 then 1, so beating entry 1 gives position 1 whatever entry 0 gave.
			if (data.levels[levelIndex].levelMission[3].distance >= data.levels[levelIndex].levelMission[i].distance)
			{

				position = i == 0 ? 2 : 1;
			}



		}
		// Only a run already in position 1 can take the top slot, and only with a shorter time
		// than entry 2.
		if (position == 1)
		{
			if (data.levels[levelIndex].levelMission[3].missionTime < data.levels[levelIndex].levelMission[2].missionTime)
			{
				position = 0;
			}
		}
		TimeSpan timeSpan = TimeSpan.FromSeconds((int)data.levels[levelIndex].levelMission[2].missionTime);
		gameOverObjects.positionText[2].text = string.Format("{0:D2} : {1:D2}", timeSpan.Minutes, timeSpan.Seconds);

		TimeSpan timeSpanTwo = TimeSpan.FromSeconds((int)data.levels[levelIndex].levelMission[3].missionTime);
		// A completed level shows the player's time; otherwise it shows the distance reached.
		if (data.levels[levelIndex].isLevelCompleted)
		{
			gameOverObjects.positionText[3].text = string.Format("{0:D2} : {1:D2} ", timeSpanTwo.Minutes, timeSpanTwo.Seconds);
		}
		else
		{
			gameOverObjects.positionText[3].text = ((int)data.levels[levelIndex].levelMission[3].distance) + "m";
		}
		gameOverObjects.positionText[2].transform.parent.SetSiblingIndex(0);
		gameOverObjects.positionText[3].transform.parent.SetSiblingIndex(position);



		// Rank numbers come from the final row order, one higher than each sibling index.
		foreach (var item in gameOverObjects.positionNo)
		{
			item.text = (item.transform.parent.GetSiblingIndex() + 1) + string.Empty;
		}

		foreach (var item in gameOverObjects.namesText)
		{
			// Each pick is removed, so names never repeat. gameOverNames needs at least as many
			// entries as namesText, and it stays shortened afterwards.
			int randomIndex = UnityEngine.Random.Range(0, gameOverObjects.gameOverNames.Count);
			item.text = gameOverObjects.gameOverNames[randomIndex];
			gameOverObjects.gameOverNames.RemoveAt(randomIndex);
		}
	}

	void ChangeImageColor()
	{

		foreach (var item in colorChangeImages)
		{
			item.color = uiColor[ChangeUIColor.instance.colorIndex];

		}


	}
	/// <summary>
	/// Records the run as a mission. A level with three missions gets it appended as entry 3;
	/// otherwise it replaces entry 3 if it went at least as far, or finished faster with
	/// isLevelCompleted set. The loop then stores this run's inputs as the level best when it
	/// equals or beats one of the first three entries on both distance and time and reaches the
	/// level's max distance.
	/// </summary>
	void SaveGameAtGameOver()
	{
		if (distance > data.levels[levelIndex].maxDistance)
			data.levels[levelIndex].maxDistance = distance;
		LevelsMissionScript mission = new LevelsMissionScript();
		data.totalEarning += coins;
		mission.missionName = ((int)distance) + "M";
		mission.missionTime = levelTime;
		mission.distance = distance;
		mission.inputs = VehicleInputManager.instance.Inputs();

		if (data.levels[levelIndex].levelMission.Count == 3)
		{
			data.levels[levelIndex].levelMission.Add(mission);

		}
		else if (distance >= data.levels[levelIndex].levelMission[3].distance || (levelTime < data.levels[levelIndex].levelMission[3].missionTime && isLevelCompleted))
		{
			data.levels[levelIndex].levelMission[3] = mission;

		}

		for (int i = 0; i < 3; i++)
		{
			if (distance >= data.levels[levelIndex].levelMission[i].distance && levelTime <= data.levels[levelIndex].levelMission[i].missionTime && distance >= data.levels[levelIndex].maxDistance)
			{
				data.levels[levelIndex].maxDistance = distance;
				data.levels[levelIndex].inputs = VehicleInputManager.instance.Inputs();


			}
		}
		CheckGameOverPosition();
		DataManager.instance.Save(data);
	}

	void NoFuel()
	{
		isGameOver = true;

		gameOverObjects.gameOverCondtinText.text = "Out of Fuel";
	}

}
/// <summary>
/// Result-board UI references for GameManager. CheckGameOverPosition indexes positionText from 0 to
/// 3, so it needs at least four entries.
/// </summary>
[System.Serializable]
public class GameOver
{
	public Text[] positionText;
	public Text[] positionNo;
	public List<string> gameOverNames;
	public List<Text> namesText;
	public Text gameOverCondtinText;
	public Text levelCoinsText;
	public Text levelTimeText;


}
/// <summary>
/// Per-environment settings. SetEnvironment uses only the envoirnments list, indexed by levelIndex
/// / 3.
/// </summary>
[System.Serializable]
public class EnvoirnemtSetting
{

	public List<GameObject> envoirnments;
	public List<Material> skyBoxMaterial;
	public List<bool> isFog;
	public List<Color> ambientColor;



}
