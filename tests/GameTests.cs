/*
 * Drives the game end to end through typed command lines, then checks saved data, scene state,
 * recorded inputs, ads and purchases. Every test begins with NewRun, which points the game at a
 * fresh temporary data folder, resets the static level and vehicle indexes and the INapp flag, and
 * starts on the main menu. Type feeds lines to Program.Do with a frame after each, and Output
 * captures what the console receives meanwhile. Board reads the game-over panel, and Saved loads
 * the save again through DataManager on every read.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep static instances: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	// A new run of the game with an empty data folder, on the main menu.
	static string NewRun()
	{
		// A new GUID folder per run keeps each test's save file apart from the others.
		string path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		Directory.CreateDirectory(path);
		// These indexes are static and outlive a scene, so they are reset here; otherwise one
		// test's chosen level and vehicle would carry into the next.
		VehicleSelectionScript.levelIndex = VehicleSelectionScript.vehicleIndex = 0;
		// With INapp at 0 a restart shows a video ad; the pause test sets it to 1 to check that
		// the ad is then skipped.
		PlayerPrefs.SetInt("INapp", 0);
		Scenes.Start(path);
		return path;
	}

	// Typed lines, as a player gives them to the start, each followed by a frame.
	static void Type(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Do(line);
			// Waiting one frame time after each line lets the command take effect before the next
			// line or an assertion.
			Scenes.Wait(Scenes.FrameTime);
		}
	}

	static string Output(params string[] lines)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// The finally restores the real console even if a command throws, so later tests still
		// write to it.
		try { Type(lines); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	static GameOver Board => GameManager.instance.gameOverObjects;
	static PlayerData Saved => DataManager.instance.Load();

	[Fact]
	public void FirstRunMakesTheSaveLaterRunsLoadItAndTheMenuOpensTheChosenLevel()
	{
		string path = NewRun();
		PlayerData data = Saved;
		// A first run writes a save with seven levels, the same count that DataManagerResources
		// loads from the bundled data.
		Assert.Equal(7, data.levels.Count);
		Assert.Equal(data.levels.Count, new GameObject().AddComponent<DataManagerResources>().LoadData().levels.Count);
		Assert.True(data.levels[0].islevelUnlocked);
		// Level 2 and vehicle 1 are still locked, so the menu ignores both choices and the indexes
		// stay at 0.
		Type("level 2", "vehicle 1");
		Assert.Equal(0, VehicleSelectionScript.levelIndex);
		Assert.Equal(0, VehicleSelectionScript.vehicleIndex);

		// Unlocking both in the saved data and starting again shows that a later run loads the
		// file: the vehicle's lock overlay is hidden, and the same choices now take effect.
		data.levels[2].islevelUnlocked = data.vehiclesData[1].isUnlocked = true;
		DataManager.instance.Save(data);
		Scenes.Start(path);
		Assert.False(VehicleSelectionScript.instance.vehicleLocks[1].activeSelf);
		Type("level 2", "vehicle 1", "play");
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.True(GameManager.instance.levelInfo[2].levelPath.activeInHierarchy);
		Assert.Equal(data.vehiclesData[1].engineValues.maxSpeed, Scenes.Car().GetComponent<RCC_CarControllerV3>().maxspeed);
		// The save file is named after the application identifier, and once it is deleted Load
		// gives null.
		File.Delete(Path.Combine(path, Application.identifier + ".txt"));
		Assert.Null(DataManager.instance.Load());
	}

	[Fact]
	public void PlayShowsTheLevelWithTheUpgradedVehicleAndDrainsFuelOnceTouched()
	{
		NewRun();
		// Level 3 is unlocked in the menu's data without saving, which is enough for the menu to
		// accept it.
		VehicleSelectionScript.instance.data.levels[3].islevelUnlocked = true;
		Type("upgrade engine 50", "upgrade brake 100", "upgrade speed 10", "level 3", "play");

		GameManager game = GameManager.instance;
		// Level 3 shows the second environment and gives every colour-changing image the first UI
		// colour.
		Assert.True(game.envoienmentSetting.envoirnments[1].activeSelf);
		Assert.False(game.envoienmentSetting.envoirnments[0].activeSelf);
		Assert.All(game.colorChangeImages, image => Assert.Equal(game.uiColor[0], image.color));
		RCC_CarControllerV3 car = Scenes.Car().GetComponent<RCC_CarControllerV3>();
		Assert.Equal((350f, 2100f, 130f, 800f, 7000f), (car.engineTorque, car.brakeTorque, car.maxspeed, car.minEngineRPM, car.maxEngineRPM));
		Assert.Same(Scenes.Car().transform.GetChild(0), Camera.main.GetComponent<SmoothFollowCSharp>().target);
		Assert.Equal(game.levelInfo[3].ghostPlayerStartingPoint.position, Scenes.Find<GhostPlayInputController>(g => g.isGhostPlayer).transform.position);

		Type("wait 1");
		// Fuel holds at 30 until the car is touched. After two seconds of gas it is between 27.8
		// and 28, with the fill still mostly green.
		Assert.Equal(30, game.fuelSlider.value);
		Type("gas 2", "drive 40");
		Assert.InRange(game.fuelSlider.value, 27.8f, 28f);
		UnityEngine.UI.Image fuel = game.fuelSlider.transform.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.Image>();
		Assert.True(fuel.color.g > 0.9f && fuel.color.r > 0.05f);
		Assert.Equal("40m", game.distanceText.text);
		Assert.StartsWith("Time :00 : 02 : 0", game.timeText.text);
	}

	[Fact]
	public void GasAndBrakePressesAreRecordedWithTheIdleTimeBetweenThem()
	{
		NewRun();
		// Gas for one second, an idle half second, then brake for half a second. The idle entry
		// ends at 1.54, a little past 1.5, because each typed line also adds a frame.
		Type("play", "wait 1", "gas 1", "wait 0.5", "brake 0.5");
		InputSaveScript inputs = VehicleInputManager.instance.Inputs();
		// 1 is gas, 0 is idle and -1 is brake. Each entry starts where the one before ended, and
		// differnece holds its length.
		Assert.Equal(new[] { 1, 0, -1 }, inputs.controlInput);
		Assert.Equal(0, inputs.startTime[0], 3);
		Assert.Equal(1, inputs.endTime[0], 3);
		Assert.Equal(inputs.endTime[0], inputs.startTime[1]);
		Assert.Equal(inputs.endTime[1], inputs.startTime[2], 3);
		Assert.Equal(1.54f, inputs.endTime[1], 3);
		Assert.Equal(inputs.endTime[1] - inputs.startTime[1], inputs.differnece[1], 3);
		Assert.Equal(0.5f, inputs.differnece[2], 3);
	}

	[Fact]
	public void TheGhostReplaysTheChosenRunInTimeAndThePlayerLosesItsAIController()
	{
		NewRun();
		Type("play");
		// The first play races mission 0's recorded inputs; after a fall and a restart it races
		// mission 2's.
		Assert.Same(GameManager.instance.data.levels[0].levelMission[0].inputs, GameManager.instance.inputData);
		Type("drive 10", "fall", "restart");
		Assert.Same(GameManager.instance.data.levels[0].levelMission[2].inputs, GameManager.instance.inputData);
		Type("gas 1", "wait 0.5", "brake 1", "gas 0.5", "finish", "restart");

		// The finished run's presses, with the idle gaps as 0, become the ghost's inputs after the
		// restart.
		Assert.Equal(new[] { 1, 0, -1, 0, 1 }, GameManager.instance.inputData.controlInput);
		GhostPlayInputController ghost = Scenes.Find<GhostPlayInputController>(g => g.isGhostPlayer);
		Type("wait 1");
		// Only the ghost carries the AI controller. Its gas and brake flags switch on and off as
		// the replayed timings pass.
		Assert.Null(Scenes.Car().GetComponent<RCC_AICarController>());
		Assert.NotNull(ghost.GetComponent<RCC_AICarController>());
		Assert.False(ghost.gasInput);
		Type("gas 0.5");
		Assert.True(ghost.gasInput);
		Type("wait 0.8");
		Assert.False(ghost.gasInput || ghost.breakinput);
		Type("wait 0.8");
		Assert.True(ghost.breakinput);
	}

	[Fact]
	public void ACoinAddsToTheCounterShowsItsPopupAndJoinsTheEarningsWhenTheCarFalls()
	{
		NewRun();
		Type("play");
		CoinScript coin = Scenes.Find<CoinScript>();
		// A coin hides itself, adds 10 to the counter and shows a "+10" popup at z 50 that is gone
		// a second later.
		Type("coin");
		Assert.False(coin.gameObject.activeSelf);
		GameManager game = GameManager.instance;
		Assert.Equal("10", game.coinsCounter.text);
		Assert.True(game.coinsDisplayPrefab.activeSelf);
		Assert.Equal("+10", game.coinsDisplayPrefab.transform.GetComponentsInChildren<UnityEngine.UI.Text>()[0].text);
		Assert.Equal(50, game.coinsDisplayPrefab.transform.position.z);
		Type("wait 1");
		Assert.False(game.coinsDisplayPrefab.activeSelf);

		// A second coin and then a fall put 20 coins on the board and save 20 as the total
		// earning.
		Type("coin", "fall");
		Assert.Equal("You Fell Down", Board.gameOverCondtinText.text);
		Assert.Equal("coins:20", Board.levelCoinsText.text);
		Assert.Equal(20, Saved.totalEarning);
	}

	[Fact]
	public void OutOfFuelSavesTheRunAndRanksItAgainstTheOpponents()
	{
		NewRun();
		// A short tap, 100 m of driving and 30 s of waiting empty the tank. The run's 100 m is
		// saved as mission 3 and shown in the last slot, ranked 3rd against 80 m, 140 m and a
		// time.
		Type("play", "gas 0.1", "drive 100", "wait 30");
		Assert.Equal("Out of Fuel", Board.gameOverCondtinText.text);
		Assert.False(GameManager.instance.carControls.activeSelf);
		Assert.Equal(100, Saved.levels[0].levelMission[3].distance);
		Assert.Equal(new[] { "4", "2", "1", "3" }, Board.positionNo.Select(t => t.text));
		Assert.Equal(new[] { "80m", "140m", "00 : 16", "100m" }, Board.positionText.Select(t => t.text));
		Assert.Equal(3, Board.namesText.Select(t => t.text).Distinct().Count());
		// A shorter 90 m run leaves the level's maxDistance at 100.
		Type("restart", "gas 0.1", "drive 90", "fall");
		Assert.Equal(100, Saved.levels[0].maxDistance);
	}

	[Fact]
	public void ACrashThrowsThePartsOffAndStopsTimeTwoSecondsLater()
	{
		NewRun();
		// The crash sets three parts loose as free rigid bodies, removes the car controller and
		// the wheel colliders, and still saves the coin's 10.
		Type("play", "gas 0.1", "coin", "crash");
		DestroyVehicle vehicle = Scenes.Car().GetComponent<DestroyVehicle>();
		Assert.Equal("Vehicle Destroyed", Board.gameOverCondtinText.text);
		Assert.Equal(3, vehicle.Temp.Count);
		Assert.All(vehicle.Temp, part => Assert.True(part.transform.parent == null && part.GetComponent<Rigidbody>() != null));
		Assert.Null(Scenes.Car().GetComponent<RCC_CarControllerV3>());
		Assert.Empty(Scenes.Car().transform.GetComponentsInChildren<RCC_WheelCollider>());
		Assert.Equal(10, Saved.totalEarning);
		// Time keeps running for the first 1.5 s and has stopped by 2 s.
		Type("wait 1.5");
		Assert.Equal(1, Time.timeScale);
		Type("wait 0.5");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void FinishingALevelUnlocksTheNextShowsTheTimeAndNextPlaysIt()
	{
		NewRun();
		// Finishing after two seconds of gas unlocks level 1, puts 00 : 02 ranked 1 in the
		// player's slot, and next opens level 1's path.
		Type("play", "gas 2", "finish");
		Assert.Equal("Level Completed", Board.gameOverCondtinText.text);
		Assert.True(GameManager.instance.nextButton.activeSelf);
		Assert.True(Saved.levels[1].islevelUnlocked);
		Assert.Equal("00 : 02 ", Board.positionText[3].text);
		Assert.Equal("1", Board.positionNo[3].text);
		Type("next");
		Assert.True(GameManager.instance.levelInfo[1].levelPath.activeInHierarchy);
	}

	[Fact]
	public void ASlabFallsItsWaitTimeAfterTheCarDrivesOn()
	{
		NewRun();
		Type("play", "slab");
		Rigidbody slab = Scenes.Find<SlabsScripts>().GetComponent<Rigidbody>();
		// The slab stays kinematic at 0.9 s and falls by 1.1 s, so its wait lies between the two.
		Type("wait 0.9");
		Assert.True(slab.isKinematic);
		Type("wait 0.2");
		Assert.False(slab.isKinematic);
	}

	[Fact]
	public void ThePauseMenuPausesResumesRestartsWithAnAdAndGoesHome()
	{
		NewRun();
		Type("play", "pause");
		// Pause and escape both set isPause. Pause also sets timeScale to 0, and resume restores
		// it.
		Assert.True(GameManager.instance.isPause && Time.timeScale == 0);
		Type("resume");
		Assert.False(GameManager.instance.isPause || Time.timeScale == 0);
		Type("escape");
		Assert.True(GameManager.instance.isPause);

		Assert.Contains(": video shown", Output("restart"));
		PlayerPrefs.SetInt("INapp", 1);
		// With INapp set to 1 no ad is shown, and the restart stays in the game scene.
		Assert.DoesNotContain("shown", Output("restart"));
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

		// No closes the exit dialog, and yes returns to the menu scene. Return home shows a video
		// ad with INapp at 0.
		Type("home", "no");
		Assert.False(Scenes.Find<PauseMenuScript>().exitDialog.activeSelf);
		Type("home", "yes");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		PlayerPrefs.SetInt("INapp", 0);
		Assert.Contains("Unity Ads: video shown", Output("play", "return home"));
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Type("play", "menu");
		Assert.NotNull(Scenes.Find<VehicleSelectionScript>());
	}

	[Fact]
	public void SaveStoresTheCurrentRunAsTheMissionOpponent()
	{
		NewRun();
		// Saving mid-run writes the current distance, a name built from it, and the presses into
		// the mission being raced.
		Type("play", "gas 1", "drive 30", "save");
		LevelsMissionScript mission = Saved.levels[0].levelMission[GameManager.instance.missionIndex];
		Assert.Equal("30m", mission.missionName);
		Assert.Equal(30, mission.distance);
		Assert.Equal(new[] { 1 }, mission.inputs.controlInput);
	}

	[Fact]
	public void BannersMoveFromPositionToPositionDestroyingTheOneBefore()
	{
		NewRun();
		// Each new banner destroys the one before, and hide and destroy act on the latest.
		string output = Output("banner tl", "banner br", "test hide", "destroy banner");
		Assert.Contains("banner at TopLeft: shown", output);
		Assert.Contains("banner at TopLeft: destroyed", output);
		Assert.Contains("banner at BottomRight: hidden", output);
		Assert.Contains("banner at BottomRight: destroyed", output);
		// Seven test banners cycle through six positions; the seventh wraps back to TopLeft.
		string[] shown = Output(Enumerable.Repeat("test banner", 7).ToArray()).Split('\n').Where(l => l.EndsWith(": shown")).ToArray();
		Assert.Equal(new[] { "TopLeft", "Top", "TopRight", "Bottom", "BottomLeft", "BottomRight", "TopLeft" }, shown.Select(l => l.Split(' ')[3].TrimEnd(':')));
	}

	[Fact]
	public void FullScreenAdsShowAndFallBackToEachOther()
	{
		NewRun();
		// Both commands show the AdMob interstitial, so the text appears twice.
		Assert.Equal(2, Output("interstitial", "test interstitial").Split("AdMob interstitial: shown").Length - 1);
		Assert.Contains("Unity Ads: video shown", Output("video"));
		// The rewarded video needs an ID and a request before "test video" grants the reward.
		AdmobScript.instance.m_androidAdmobRewardedAdID = "rewarded";
		AdmobScript.instance.RequestRewaredVideo();
		Assert.Contains("User rewarded with: 1 reward", Output("test video"));

		// Once Unity Ads is initialised, the first call shows the AdMob interstitial and the
		// second shows the Unity video.
		Advertisement.Initialize("", true);
		Assert.Contains("AdMob interstitial: shown", Output("test unity ads"));
		Assert.Contains("Unity Ads: video shown", Output("test unity ads"));
	}

	[Fact]
	public void AStoreRefusalShowsTheFailedDialogAndASuccessAddsTheCoins()
	{
		NewRun();
		InAppScript store = Scenes.Find<InAppScript>();
		// The store refuses this purchase, showing the failed dialog and leaving earnings at 0.
		// Calling the purchase and success handlers directly adds 500 coins, sets INapp to 1 and
		// updates the menu's coin text.
		Type("buy 500");
		Assert.True(store.purchaseFailedDialog.activeSelf);
		Assert.Equal(0, Saved.totalEarning);
		store.PurchaseFuncctoin(500);
		store.PurcahseSuccesful();
		Assert.Equal(500, Saved.totalEarning);
		Assert.Equal(1, PlayerPrefs.GetInt("INapp"));
		Assert.Equal("500", VehicleSelectionScript.instance.coinsText.text);
	}

	[Fact]
	public void RecordedInputsAreCreatedSavedAndLoadedAtAPath()
	{
		string file = Path.Combine(NewRun(), "inputs");
		VehicleInputDataManager inputs = new GameObject().AddComponent<VehicleInputDataManager>();
		// Loading before any save gives null. CreateSave writes the data field and SaveData writes
		// the record it is given, so each load returns the last one written.
		Assert.Null(inputs.LoadSave(file));
		inputs.data = new InputSaveScript { controlInput = { 1 } };
		inputs.CreateSave(file);
		Assert.Equal(new[] { 1 }, inputs.LoadSave(file).controlInput);
		inputs.SaveData(file, new InputSaveScript { controlInput = { -1 } });
		Assert.Equal(new[] { -1 }, inputs.LoadSave(file).controlInput);
	}
}
