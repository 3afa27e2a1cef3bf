// The start: runs the game and turns each typed line into the touch, button or collision that Unity would
// deliver, then a frame, then prints the screen (every shown Text and slider, the car's engine and the ghost's pedals).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Help text, printed at the start and again for any line that matches no command, an empty
	/// line included.
	/// </summary>
	const string Lines = "lines: level N, vehicle N, play, banner tl|tc|tr|bc|bl|br, interstitial, video, test banner|hide|interstitial|video|unity ads, destroy banner, upgrade engine|brake|speed N, buy N; "
		+ "gas S, brake S, wait S, drive M, escape, pause, resume, restart, home, yes, no, return home, next, save, menu, slab, coin, finish, fall, crash";

	static void Main(string[] args)
	{
		// Saves go under the first argument, otherwise under a ghost-racing folder in local
		// application data; CreateDirectory leaves an existing folder alone.
		string dataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ghost-racing");
		Directory.CreateDirectory(dataPath);
		Console.WriteLine(Lines);
		// Start ends with one frame, so the first screen's Start methods have run before it is
		// printed.
		Scenes.Start(dataPath);
		Print();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try { Do(line.Trim()); }
			catch (Exception e) { Debug.LogError(e.Message); } // as Unity, the error is logged and the game runs on
			// One frame after every line lets Update react to what the line did before the screen
			// is printed.
			Scenes.Wait(Scenes.FrameTime);
			Print();
		}
	}

	public static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The last word is the argument only if it parses as a number and another word comes
		// before it: "upgrade speed 5" is the command "upgrade speed" with n = 5, and a lone "5"
		// matches nothing. Without a number n is 0, so "wait" runs no frame and "gas" presses and
		// releases at once.
		bool numbered = words.Length > 1 && float.TryParse(words[^1], out _);
		float n = numbered ? float.Parse(words[^1]) : 0;
		switch (string.Join(" ", numbered ? words[..^1] : words))
		{
			// n is cast to int, dropping any fraction; an index past the saved list throws, and
			// Main logs it.
			case "level": Press<VehicleSelectionScript>(s => Choose(s.data.levels[(int)n].islevelUnlocked, () => VehicleSelectionScript.levelIndex = (int)n)); break;
			case "vehicle": Press<VehicleSelectionScript>(s => Choose(s.data.vehiclesData[(int)n].isUnlocked, () => VehicleSelectionScript.vehicleIndex = (int)n)); break;
			case "play": Press<VehicleSelectionScript>(s => SceneManager.LoadScene("GamePlay")); break;
			case "banner tl": Press<AdsController>(a => a.ShowBannerTL()); break;
			case "banner tc": Press<AdsController>(a => a.ShowBannerTC()); break;
			case "banner tr": Press<AdsController>(a => a.ShowBannerTR()); break;
			case "banner bc": Press<AdsController>(a => a.ShowBannerBC()); break;
			case "banner bl": Press<AdsController>(a => a.ShowBannerBT()); break;
			case "banner br": Press<AdsController>(a => a.ShowBannerBR()); break;
			case "interstitial": Press<AdsController>(a => a.ShowIntertestial()); break;
			case "video": Press<AdsController>(a => a.ShowVideoAdmob()); break;
			case "test banner": Press<TestAds>(t => t.Banner()); break;
			case "test hide": Press<TestAds>(t => t.Hide()); break;
			case "test interstitial": Press<TestAds>(t => t.Intertestial()); break;
			case "test video": Press<TestAds>(t => t.Video()); break;
			case "test unity ads": Press<TestAds>(t => t.unityads()); break;
			case "destroy banner": Press<AdsController>(a => AdmobScript.instance.Destroybanner()); break;
			case "upgrade engine": Press<VehicleSelectionScript>(s => Upgrade(s, e => e.UpgradeEngine((int)n))); break;
			case "upgrade brake": Press<VehicleSelectionScript>(s => Upgrade(s, e => e.UpgradeBrake((int)n))); break;
			case "upgrade speed": Press<VehicleSelectionScript>(s => Upgrade(s, e => e.UpgrademaxSpeed((int)n))); break;
			// No store is reached: the purchase is started and then always reported as failed.
			case "buy": Press<InAppScript>(s => { s.PurchaseFuncctoin((int)n); Debug.Log("The store refuses the purchase."); s.PurchaseFialed(); }); break;
			// Input.touching is mouse button 0, so scripts polling the touch see it held for all S
			// seconds.
			case "gas": Press<VehicleInputManager>(m => Hold(n, m.OnPointerDownRaceButton, m.OnPointerUPRaceButton)); break;
			case "brake": Press<VehicleInputManager>(m => Hold(n, m.OnPointerDownBreakButton, m.OnPointerUPBreakButton)); break;
			case "wait": Scenes.Wait(n); break;
			// Moves the player car M units along z without running a frame; the frame after the
			// line shows the result.
			case "drive": Drive(car => car.transform.position += new Vector3(0, 0, n)); break;
			// Wait(FrameTime) runs exactly one frame, so Escape is held for a single Update.
			case "escape": Input.key = KeyCode.Escape; Scenes.Wait(Scenes.FrameTime); Input.key = KeyCode.None; break;
			case "pause": Press<PauseMenuScript>(p => p.PauseButton()); break;
			case "resume": Press<PauseMenuScript>(p => p.ResumeButton()); break;
			case "restart": Press<PauseMenuScript>(p => p.Restart()); break;
			case "home": Press<PauseMenuScript>(p => p.Home()); break;
			case "yes": Press<PauseMenuScript>(p => Shown(p.exitDialog, p.ExitDialogYesButton)); break;
			case "no": Press<PauseMenuScript>(p => Shown(p.exitDialog, p.ExitDialogNoButton)); break;
			case "return home": Press<PauseMenuScript>(p => p.ReturnTOHome()); break;
			case "next": Press<PauseMenuScript>(p => Shown(GameManager.instance.nextButton, p.NextBUtton)); break;
			case "save": Press<GameManager>(g => g.SaveInput()); break;
			case "menu": Press<GameManager>(g => g.Home()); break;
			// Slab, coin and fall fire the first live trigger of that kind wherever the car is; a
			// collected coin switches itself off, so the next "coin" finds the next one still
			// shown.
			case "slab": Drive(car => Enter<SlabsScripts>(car)); break;
			case "coin": Drive(car => Enter<CoinScript>(car)); break;
			case "fall": Drive(car => Enter<GameOverTrigger>(car, t => t.condition == GameOverCondition.FELL_DOWN)); break;
			case "finish":
				Drive(car =>
				{
					// The car is put on the finish line and given a frame there, so per-frame
					// scripts see it at the end before the trigger fires.
					car.transform.position = Scenes.Find<GameOverTrigger>(t => t.condition == GameOverCondition.LEVEL_COMPLETED).transform.position;
					Scenes.Wait(Scenes.FrameTime);
					Enter<GameOverTrigger>(car, t => t.condition == GameOverCondition.LEVEL_COMPLETED);
				});
				break;
			case "crash":
				Drive(car =>
				{
					// The roof is the child named Destroy that Scenes.Vehicle gives every car;
					// First throws if it is missing, and Main logs that.
					Collider roof = car.transform.GetComponentsInChildren<Collider>().First(c => c.gameObject.name == "Destroy");
					// the roof lands on the ground at its front and back edges: two contact points
					ContactPoint[] contacts = new[] { 1, -1 }.Select(z => new ContactPoint { thisCollider = roof, point = roof.transform.position + new Vector3(0, 0, z) }).ToArray();
					car.SendMessage("OnCollisionEnter", new Collision { contacts = contacts });
				});
				break;
			default: Console.WriteLine(Lines); break;
		}
	}

	/// <summary>
	/// Only a component on an object that is live right now gets pressed, so buttons of another
	/// scene or of a hidden panel are refused.
	/// </summary>
	static void Press<T>(Action<T> button) where T : Component
	{
		T target = Scenes.Find<T>();
		if (target == null) Console.WriteLine("That is not on this screen.");
		else button(target);
	}

	static void Shown(GameObject button, Action press)
	{
		if (button.activeInHierarchy) press();
		else Console.WriteLine("That button is not shown.");
	}

	static void Choose(bool unlocked, Action choose)
	{
		if (unlocked) choose();
		else Console.WriteLine("It is locked.");
	}

	// The chosen vehicle's upgrade, saved.
	static void Upgrade(VehicleSelectionScript selection, Action<Engine> upgrade)
	{
		upgrade(selection.data.vehiclesData[VehicleSelectionScript.vehicleIndex].engineValues);
		selection.Save();
	}

	/// <summary>
	/// The touch flag goes up before the down handler and comes down after the up handler, with the
	/// held time run as frames in between.
	/// </summary>
	static void Hold(float seconds, Action down, Action up)
	{
		Input.touching = true;
		down();
		Scenes.Wait(seconds);
		up();
		Input.touching = false;
	}

	static void Drive(Action<GameObject> move)
	{
		GameObject car = Scenes.Car();
		if (car == null) Console.WriteLine("There is no car.");
		else move(car);
	}

	static void Enter<T>(GameObject car, Func<T, bool> fits = null) where T : Component
	{
		// With no filter, the first live trigger of type T is used; every behaviour on its object
		// gets the message, with the car's root Collider as the other.
		T trigger = Scenes.Find(fits);
		if (trigger == null) Console.WriteLine("There is none on this level.");
		else trigger.gameObject.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
	}

	static void Print()
	{
		Console.WriteLine("-----");
		// Roots are walked in creation order and each prints its shown subtree, so the output
		// follows the hierarchy.
		foreach (GameObject root in Host.scene.Where(g => g.transform.parent == null).ToList()) Print(root.transform);
		RCC_CarControllerV3 car = Scenes.Car()?.GetComponent<RCC_CarControllerV3>();
		if (car != null) Console.WriteLine($"Car: engine {car.engineTorque}, brake {car.brakeTorque}, top speed {car.maxspeed}");
		GhostPlayInputController ghost = Scenes.Find<GhostPlayInputController>(g => g.isGhostPlayer);
		// Only the ghost car's controller is printed; gas wins when both pedals are on.
		if (ghost != null) Console.WriteLine("Ghost: " + (ghost.gasInput ? "gas" : ghost.breakinput ? "brake" : "no pedal"));
	}

	static void Print(Transform t)
	{
		// An inactive object hides its whole subtree; empty texts are skipped, and a slider prints
		// to one decimal, e.g. "Fuel: 30.0 of 30".
		if (!t.gameObject.activeInHierarchy) return;
		Text text = t.GetComponent<Text>();
		Slider slider = t.GetComponent<Slider>();
		if (text != null && text.text != "") Console.WriteLine(t.gameObject.name + ": " + text.text);
		if (slider != null) Console.WriteLine($"{t.gameObject.name}: {slider.value:F1} of {slider.maxValue}");
		for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i));
	}
}
