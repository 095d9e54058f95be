using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset host with the game's data folders, the example's scenes and its own persistent-data folder.
public abstract class GameTest : IDisposable {
	protected readonly string persistent = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "Assembly-CSharp.csproj"))) root = Path.GetDirectoryName(root);
		Directory.SetCurrentDirectory(root);
		Host.Reset();
		Host.SetFolders("src/Resources", "src/StreamingAssets", persistent);
		Scenes.Register();
	}

	public void Dispose() {
		Host.Reset();
		if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
	}

	// ---- helpers the test files share

	// Splash starts the store, which lives on (DontDestroyOnLoad).
	protected static void LoadSplash() {
		Host.LoadLevel("Splash");
		Host.Step();
	}

	// The flight scene with what the menu saved: aircraft, mission and control type (1, the on-screen stick, needs no calibration).
	protected static void LoadFlight(string aircraft, int mission, int controllerType) {
		PlayerPrefs.SetString(MainMenuController.LAST_SELECTED_AIRCRAFT, aircraft);
		PlayerPrefs.SetInt(MainMenuController.MISSION_INDEX, mission);
		PlayerPrefs.SetInt("CONTROLLER_TYPE", controllerType);
		Host.LoadLevel("CenaBoeing");
	}

	protected static Aircraft Plane { get { return UnityEngine.Object.FindObjectOfType<Aircraft>(); } }

	protected static void Run(float seconds) { Scenes.RunUntil(() => false, seconds); }

	// A key held for some frames, then released for one.
	protected static void Press(string key, int frames = 3) { Host.SetKey(key, true); Host.Step(frames); Host.SetKey(key, false); Host.Step(); }

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }

	// A purchase as the store reports it when the payment goes through.
	protected static void Record(string id) { UnibillController.OnPurchaseCompleted(Unibiller.GetPurchasableItemById(id)); }

	// No error in the game's log, but for lines naming except.
	protected static void NoErrors(string except = null) {
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error:") && (except == null || !l.Contains(except)));
	}
}
