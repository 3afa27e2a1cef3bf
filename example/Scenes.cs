// The host's part of the game: the MainMenu (build index 0) and GamePlay (build index 1) scenes, built in code
// as the scenes would hold them, and the frames that run them. Art, panels and the explosion are blank objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Each frame is 0.02 s of game time, so one second of play is 50 frames.
	/// </summary>
	public const float FrameTime = 0.02f;
	/// <summary>
	/// The z of a level's finish: level 0 ends at 200, level 6 at 800.
	/// </summary>
	public static float LevelLength(int level) => 200 + 100 * level;

	public static void Start(string persistentDataPath)
	{
		// Array order is the build index, MainMenu 0 and GamePlay 1, and LoadScene by name looks
		// the names up here.
		Host.scenes = new (string, Action)[] { ("MainMenu", MainMenu), ("GamePlay", GamePlay) };
		Host.Start(persistentDataPath);
		Wait(FrameTime);
	}

	public static void Wait(float seconds)
	{
		// Counting from half a frame keeps float sums from adding or dropping a frame: Wait(1)
		// runs t = 0.01, 0.03 … 0.99, which is 50 frames, Wait(0.02) runs one, and anything up to
		// 0.01 runs none.
		for (float t = FrameTime / 2; t < seconds; t += FrameTime) Host.Frame(FrameTime);
	}

	// The first live component of type T that fits, in the loaded scenes.
	public static T Find<T>(Func<T, bool> fits = null) where T : Component =>
		Host.scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null && (fits == null || fits(c)));

	/// <summary>
	/// Only player vehicles carry this tag, and their prefabs are outside the scene list, so this
	/// is a placed player car or null.
	/// </summary>
	public static GameObject Car() => GameObject.FindGameObjectsWithTag("Player").FirstOrDefault();

	/// <summary>
	/// While a scene is being built, SetActive does not wake anything; Host.Load wakes every root
	/// once building ends.
	/// </summary>
	static GameObject New(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		Text label = New(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Built while Host.building is set, so no Awake runs until the whole scene exists and every
	/// field set here is in place.
	/// </summary>
	public static void MainMenu()
	{
		New("DataManager").AddComponent<DataManager>();
		// Returning to the menu builds another ChangeUIColor; its Awake destroys it, because the
		// kept first one is still the instance.
		New("ChangeUIColor").AddComponent<ChangeUIColor>();
		AdmobScript admob = New("AdmobScript").AddComponent<AdmobScript>();
		admob.admobAndroidBannerID = AdsIdScript.m_androidAdmobBannerId;
		admob.admobAndroidIntertestialID = AdsIdScript.m_androidAdmobInterstitalId;
		admob.m_androidAdmobRewardedAdID = AdsIdScript.m_androidAdmobRewardedAdID;
		admob.admobIOSBannerID = AdsIdScript.m_IOSAdmobBannerId;
		admob.admobIOSIntertestialID = AdsIdScript.m_IOSAdmobInterstitalId;
		New("UnityAdsHelper").AddComponent<UnityAdsHelper>();
		GameObject ads = New("Ads");
		ads.AddComponent<AdsController>();
		ads.AddComponent<TestAds>();
		VehicleSelectionScript selection = New("VehicleSelection").AddComponent<VehicleSelectionScript>();
		selection.coinsText = Label("Coins", selection.gameObject);
		// Three lock labels, Vehicle1Lock to Vehicle3Lock, all starting as "locked"; SetLock pairs
		// lock i with saved vehicle i.
		selection.vehicleLocks = Enumerable.Range(1, 3).Select(i => Label("Vehicle" + i + "Lock", selection.gameObject, "locked").gameObject).ToList();
		InAppScript inApp = New("InApp").AddComponent<InAppScript>();
		inApp.purchaseSuccessFullDialog = Label("PurchaseSuccessful", inApp.gameObject, "Purchase successful", false).gameObject;
		inApp.purchaseFailedDialog = Label("PurchaseFailed", inApp.gameObject, "Purchase failed", false).gameObject;
	}

	public static void GamePlay()
	{
		GameManager game = New("GameManager").AddComponent<GameManager>();
		GameObject canvas = New("Canvas");
		game.uiColor = new List<Color> { new Color(0.2f, 0.6f, 1), new Color(1, 0.5f, 0), new Color(0.6f, 0.2f, 0.8f) };
		game.carControls = New("CarControls", canvas);
		game.fuelSlider = New("Fuel", canvas).AddComponent<Slider>();
		game.fuelSlider.maxValue = game.fuelSlider.value = 30;
		New("Background", game.fuelSlider.gameObject);
		New("Fill", New("FillArea", game.fuelSlider.gameObject)).AddComponent<Image>();
		game.distanceText = Label("Distance", canvas);
		game.timeText = Label("Time", canvas);
		game.coinsCounter = Label("Coins", canvas);
		// The popup is an inactive template; once played, its Animator sends Disable to the popup
		// object's behaviours one second later, DisableGameObject included.
		game.coinsDisplayPrefab = New("CoinsPopup", canvas, false);
		Label("Amount", New("Panel", New("Coin", game.coinsDisplayPrefab)));
		Animator popup = game.coinsDisplayPrefab.AddComponent<Animator>();
		popup.length = 1;
		popup.animationEvent = "Disable";
		game.coinsDisplayPrefab.AddComponent<DisableGameObject>();
		game.coinsSprites = New("CoinsSprites", canvas);
		game.loading = New("Loading", canvas, false);

		game.gameOver = New("GameOver", canvas, false);
		game.gameOverObjects = new GameOver
		{
			gameOverCondtinText = Label("Reason", game.gameOver),
			levelCoinsText = Label("LevelCoins", game.gameOver),
			levelTimeText = Label("LevelTime", game.gameOver),
			positionText = new Text[4],
			positionNo = new Text[4],
			namesText = new List<Text>(),
			gameOverNames = new List<string> { "Ava", "Ben", "Chloe", "Dan", "Eve", "Finn" }
		};
		// Four board rows, each with a position and a record label; rows 0 to 2 take their names
		// through namesText, and row 3 is fixed as "You".
		GameObject board = New("Board", game.gameOver);
		for (int i = 0; i < 4; i++)
		{
			GameObject row = New("Row" + i, board);
			game.gameOverObjects.positionNo[i] = Label("Position", row);
			if (i < 3) game.gameOverObjects.namesText.Add(Label("Name", row));
			else Label("Name", row, "You");
			game.gameOverObjects.positionText[i] = Label("Record", row);
		}
		game.nextButton = Label("Next", game.gameOver, "Next", false).gameObject;

		PauseMenuScript pause = New("PauseMenu", canvas).AddComponent<PauseMenuScript>();
		// The pause panel and exit dialog start hidden, which is what the yes and no lines check.
		pause.pausePanel = Label("PausePanel", canvas, "Paused", false).gameObject;
		pause.exitDialog = Label("ExitDialog", canvas, "Exit to the main menu?", false).gameObject;
		game.colorChangeImages = new List<Image> { game.gameOver.AddComponent<Image>(), pause.pausePanel.AddComponent<Image>() };

		game.envoienmentSetting = new EnvoirnemtSetting { envoirnments = Enumerable.Range(0, 3).Select(i => Label("Environment", null, "environment " + i, false).gameObject).ToList() };
		// Seven level paths under an inactive Levels root, each inactive too, so none is printed
		// or found until switched on.
		GameObject levels = New("Levels", null, false);
		for (int l = 0; l < 7; l++)
		{
			// Each level has its player start at the origin, a ghost start 3 units to the side, a
			// finish at LevelLength, a fall zone, three coins worth 10 at z 50, 100 and 150, and a
			// kinematic slab with waitTime 1.
			GameObject path = New("Level" + l, levels, false);
			Transform ghostStart = New("GhostStart", path).transform;
			ghostStart.position = new Vector3(3, 0, 0);
			Transform end = New("Finish", path).transform;
			end.position = new Vector3(0, 0, LevelLength(l));
			end.gameObject.AddComponent<GameOverTrigger>().condition = GameOverCondition.LEVEL_COMPLETED;
			New("FallZone", path).AddComponent<GameOverTrigger>().condition = GameOverCondition.FELL_DOWN;
			for (int c = 1; c <= 3; c++)
			{
				CoinScript coin = New("Coin", path).AddComponent<CoinScript>();
				coin.amount = 10;
				coin.transform.position = new Vector3(0, 1, 50 * c);
			}
			GameObject slab = New("Slab", path);
			slab.AddComponent<SlabsScripts>().waitTime = 1;
			slab.AddComponent<Rigidbody>().isKinematic = true;
			game.levelInfo.Add(new LevelInfoScript { levelName = "Level " + (l + 1), playerStartingPoint = New("PlayerStart", path).transform, ghostPlayerStartingPoint = ghostStart, levelEndingPoint = end, levelPath = path });
		}
		game.playerVehicles = Enumerable.Range(0, 3).Select(i => Vehicle(i, false)).ToList();
		game.ghostVehciles = Enumerable.Range(0, 3).Select(i => Vehicle(i, true)).ToList();

		GameObject camera = New("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollowCSharp>();
		New("VehicleInputManager").AddComponent<VehicleInputManager>();
		New("UnityAdsHelper").AddComponent<UnityAdsHelper>();
	}

	/// <summary>
	/// Builds one car prefab; Host.Asset takes its tree out of the scene, so it is neither woken
	/// nor found until it is instantiated.
	/// </summary>
	static GameObject Vehicle(int index, bool ghost)
	{
		GameObject car = New((ghost ? "GhostVehicle" : "PlayerVehicle") + index);
		car.AddComponent<Collider>();
		car.AddComponent<RCC_CarControllerV3>();
		car.AddComponent<GhostPlayInputController>().isGhostPlayer = ghost;
		car.AddComponent<RCC_AICarController>();
		New("CameraTarget", car);
		// The child named Destroy is the roof that the crash line lands on.
		New("Destroy", car).AddComponent<Collider>();
		foreach (string wheel in new[] { "FrontLeftWheel", "FrontRightWheel", "RearLeftWheel", "RearRightWheel" })
		{
			GameObject w = New(wheel, car);
			w.AddComponent<WheelCollider>();
			w.AddComponent<RCC_WheelCollider>();
		}
		foreach (string part in new[] { "Hood", "Door", "Bumper" }) New(part, car).tag = "DeAttach";
		if (!ghost)
		{
			// Only player cars carry the Player tag that coins, triggers and Scenes.Car look for.
			car.tag = "Player";
			car.AddComponent<DestroyVehicle>().explosion = Host.Asset(New("Explosion"));
		}
		return Host.Asset(car);
	}
}
