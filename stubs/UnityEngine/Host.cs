// Stand-in for the Unity engine (UnityEngine): Host, what plays Unity's part from outside (scenes, prefabs, folders, screen, input, stepping frames).
using System;
using System.Collections.Generic;

namespace UnityEngine {

public static class Host {
	// A fresh engine: every object and asset gone, time 0, input cleared, no scenes or prefabs,
	// default folders and settings, PlayerPrefs read again from the persistent folder.
	public static void Reset() { EngineCore.Reset(); }

	// Where Resources.Load reads, what Application.streamingAssetsPath and persistentDataPath are
	// (relative paths from the current directory); PlayerPrefs are read again from the new persistent folder.
	public static void SetFolders(string resources, string streamingAssets, string persistentData) {
		EngineCore.SetFolders(resources, streamingAssets, persistentData);
	}

	public static void RegisterScene(string name, Action builder) { EngineCore.scenes[name] = builder; }

	// Built at once in asset mode: the objects made are not in the scene, never updated or found, and
	// survive scene loads; Resources.Load(path) gives the returned object.
	public static void RegisterPrefab(string path, Func<GameObject> build) { EngineCore.prefabs[path] = EngineCore.BuildAsset(build); }

	// Turns a scene object (and its children) into an asset, e.g. a prefab a field refers to.
	public static void MakeAsset(GameObject go) { EngineCore.MakeAsset(go); }

	public static void SetScreen(int width, int height) {
		EngineCore.screenWidth = width;
		EngineCore.screenHeight = height;
	}

	public static RuntimePlatform Platform { get { return EngineCore.platform; } set { EngineCore.platform = value; } }

	// What SystemInfo reports: the machine's processor count and 512 MB of video memory until set.
	public static int ProcessorCount { get { return EngineCore.processorCount; } set { EngineCore.processorCount = value; } }
	public static int GraphicsMemorySize { get { return EngineCore.graphicsMemorySize; } set { EngineCore.graphicsMemorySize = value; } }

	// As Application.LoadLevel from outside a frame: at once.
	public static void LoadLevel(string name) { Application.LoadLevel(name); }

	// Unscaled seconds per frame (default 0.02, one physics step).
	public static float FrameTime { get { return EngineCore.frameTime; } set { EngineCore.frameTime = value; } }

	public static void Step(int frames = 1) {
		for (int i = 0; i < frames; i++) EngineCore.Frame();
	}

	// Frames stepped since the reset.
	public static int Frame { get { return EngineCore.frame; } }

	// Set by Application.Quit.
	public static bool QuitRequested { get { return EngineCore.quitRequested; } }

	// Every Debug line (errors start with "Error: ").
	public static List<string> Log { get { return EngineCore.log; } }

	// Input for the next frames: a key's GetKeyDown/GetKeyUp is true in the one frame after it changes.
	public static void SetKey(string name, bool down) { Input.Set(Input.hostKeys, name.ToLowerInvariant(), down); }
	public static void SetMouseButton(int button, bool down) { Input.Set(Input.hostKeys, "mouse " + button, down); }
	public static Vector3 MousePosition { get; set; }
	public static void SetAxis(string name, float value) { Input.axes[name] = value; }
	public static Touch[] Touches { get; set; } = new Touch[0];
	public static Vector3 Acceleration { get; set; }

	// A clip of the given length (seconds) on an Animation, as the editor gives a model its clips.
	public static void AddClip(Animation animation, string name, float length) { animation.states[name] = new AnimationState { length = length }; }

	// A terrain piece's heightmap, as its asset holds it: world heights, [y, x] samples evenly across the piece.
	public static void SetTerrainHeights(TerrainData terrain, float[,] heights) { terrain.heights = heights; }

	// Every WheelCollider under root, inactive ones too.
	public static void SetGrounded(GameObject root, bool grounded) {
		foreach (WheelCollider wheel in root.GetComponentsInChildren<WheelCollider>(true)) wheel.isGrounded = grounded;
	}
}

}
