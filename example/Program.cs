using System;
using UnityEngine;

/// <summary>
/// Plays Unity's part for one run of the game: loads Splash, steps frames and acts as the player
/// would, printing the game's log and, at each step, what changed.
/// </summary>
static class Program {

	static string lastState = "";
	static float nextFlightReport;

	static string Level { get { return Application.loadedLevelName; } }

	static bool Flying { get { return Level == "CenaBoeing" || Level == "Tutorial"; } }

	static void Main() {
		Host.SetFolders("src/Resources", "src/StreamingAssets", "persistent");
		Scenes.Register();
		Host.LoadLevel("Splash");
		Report("the game starts");

		// The splash leads through Loading to the tutorial flight on a first run, to the menu after.
		Watch(() => Level == "Tutorial" || Level == "MainMenu", 30);
		if (Level == "Tutorial") {
			Fly();
		}
		Watch(Scenes.MenuReady, 60);
		Report("the menu shows the saved aircraft");

		Console.WriteLine("== the player clicks FLY NOW");
		Scenes.Click("ButtonFlyNow");
		Watch(() => Flying, 30);
		Fly();
		Watch(Scenes.MenuReady, 60);
		Report("back on the menu");
	}

	// One flight: the mission starts at its runway; the player calibrates, skips the taxi and opens
	// the throttle; the mission ends by itself and the game goes back to the menu.
	static void Fly() {
		Watch(() => UnityEngine.Object.FindObjectOfType<Aircraft>() != null, 10);
		Report("the mission starts at its runway");

		// With the tilt control (the default) the flight waits, frozen, for a calibration.
		if (GameObject.Find("ButtonCalibrate") != null) {
			Console.WriteLine("== the player holds the device level and taps CALIBRATE");
			Scenes.Click("ButtonCalibrate");
		}
		Watch(() => false, 1);

		Console.WriteLine("== the player presses K to skip the taxi");
		Press("k", 1);
		Report("the aircraft is at the runway threshold");

		Console.WriteLine("== the player holds 0 for full throttle for 3 seconds (the throttle stays there)");
		Press("0", 3);

		// Climbing, the player pulls the throttle slider back; NGUI tells the controller it changed.
		Watch(() => !Flying || AltimeterScript.y > 600, 120);
		if (Flying) {
			Console.WriteLine("== the player pulls the throttle slider back to 20%");
			Scenes.Slide("ThrottleSlider", "Throttle", 0.2f);
		}
		// A recorded flight ends in its replay: the player watches a few seconds, touches SPEED, then MAIN MENU.
		Watch(() => !Flying || GameObject.Find("ReplayCamera") != null, 300);
		if (Flying) {
			Report("the mission ends in its replay");
			Watch(() => false, 3);
			Console.WriteLine("== the player touches SPEED");
			Scenes.Tap(ReplayManager.sharedInstance().buttonSpeed);
			Watch(() => false, 3);
			Console.WriteLine("== the player touches MAIN MENU");
			Scenes.Tap(GameObject.Find("Replay_onButtonMainMenuClicked").transform);
		}
	}

	static void Press(string key, float seconds) {
		Host.SetKey(key, true);
		Watch(() => false, seconds);
		Host.SetKey(key, false);
		Watch(() => false, Host.FrameTime);
	}

	// Steps frames until the condition holds (or the game-time limit passes), printing what changes.
	static void Watch(Func<bool> condition, float seconds) {
		Scenes.RunUntil(() => {
			Scenes.Physics();
			if (condition()) {
				return true;
			}
			string state = State();
			if (state != lastState) {
				lastState = state;
				Console.WriteLine("   [" + Time.time.ToString("0.00") + " s] " + state);
			}
			Aircraft aircraft = UnityEngine.Object.FindObjectOfType<Aircraft>();
			if (Flying && aircraft != null && Time.time >= nextFlightReport) {
				nextFlightReport = Time.time + 5;
				Console.WriteLine("   [" + Time.time.ToString("0.00") + " s] " + Flight(aircraft));
			}
			return false;
		}, seconds);
	}

	static void Report(string what) {
		Console.WriteLine("== " + what);
		lastState = State();
		Console.WriteLine("   [" + Time.time.ToString("0.00") + " s] " + lastState);
		Aircraft aircraft = UnityEngine.Object.FindObjectOfType<Aircraft>();
		if (Flying && aircraft != null) {
			nextFlightReport = Time.time + 5;
			Console.WriteLine("   [" + Time.time.ToString("0.00") + " s] " + Flight(aircraft));
		}
	}

	// Scene, selected aircraft, mission and fuel, as the game holds them.
	static string State() {
		// The saved choice; on the menu, the aircraft it shows once it has one.
		string aircraft = PlayerPrefs.GetString(MainMenuController.LAST_SELECTED_AIRCRAFT);
		MainMenuController menu = UnityEngine.Object.FindObjectOfType<MainMenuController>();
		if (menu != null && menu.aircraftList != null && menu.aircraftList.currentTerminalAircraft != null) {
			aircraft = MainMenuController.GetCurrentAircraftName();
		}
		string state = "scene " + Level + " | aircraft " + (aircraft == string.Empty ? "-" : aircraft);
		if (Flying && MissionCreator.mission != null && UnityEngine.Object.FindObjectOfType<Aircraft>() != null) {
			state += " | mission " + MissionCreator.mission.aircraft + "_" + PlayerPrefs.GetInt(MainMenuController.MISSION_INDEX)
				+ " (" + MissionCreator.mission.missionType + "): " + MissionCreator.mission.textMission;
		}
		if (Flying && GameObject.Find("ReplayCamera") != null) {
			state += " | " + ReplayManager.sharedInstance().labelReplay.text;
		}
		return state + " | fuel " + Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS);
	}

	static string Flight(Aircraft aircraft) {
		Vector3 p = aircraft.transform.position;
		return string.Format("aircraft at ({0:0}, {1:0}, {2:0}) heading {3:0} | airspeed {4:0} kt | altitude {5:0} ft | engine power {6:0.0}",
			p.x, p.y, p.z, aircraft.transform.eulerAngles.y, aircraft.GetAirspeedKnots(), AltimeterScript.getAltitudeByUnityY(p.y),
			aircraft.GetComponentInChildren<Engine>().GetEnginePowerZeroToOne());
	}
}
