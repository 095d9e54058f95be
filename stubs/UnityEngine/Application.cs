// Stand-in for the Unity engine (UnityEngine): Application (scenes, folders, platform, quit), AsyncOperation, RuntimePlatform, Time, Screen, SleepTimeout, Debug.
namespace UnityEngine {

public static class Application {
	public static string loadedLevelName { get { return EngineCore.loadedLevel; } }
	public static string persistentDataPath { get { return EngineCore.persistentFolder; } }
	public static string streamingAssetsPath { get { return EngineCore.streamingFolder; } }
	public static RuntimePlatform platform { get { return EngineCore.platform; } }
	public static int targetFrameRate { get { return EngineCore.targetFrameRate; } set { EngineCore.targetFrameRate = value; } }

	// From inside a frame the scene changes at the end of it; from outside at once.
	public static void LoadLevel(string name) {
		if (EngineCore.scenes.ContainsKey(name)) EngineCore.LoadLevel(name);
		else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
	}

	// Progress goes 0, 0.3, 0.6, 0.9 over the ends of frames; the end of frame after that loads the scene and isDone is set.
	public static AsyncOperation LoadLevelAsync(string levelName) {
		if (EngineCore.scenes.ContainsKey(levelName)) return EngineCore.LoadLevelAsync(levelName);
		Debug.LogError("Level '" + levelName + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		return new AsyncOperation { isDone = true, progress = 1 };
	}

	// PlayerPrefs are written, and the host is told to stop.
	public static void Quit() {
		PlayerPrefs.Save();
		EngineCore.quitRequested = true;
	}
}

public class AsyncOperation {
	internal string level;
	public bool isDone { get; internal set; }
	public float progress { get; internal set; }
}

public enum RuntimePlatform {
	IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 21, BlackBerryPlayer = 22, TizenPlayer = 23
}

public static class Time {
	// Scaled game time; inside FixedUpdate deltaTime is the fixed step.
	public static float time { get { return EngineCore.time; } }
	public static float deltaTime { get { return EngineCore.inFixed ? EngineCore.fixedDeltaTime : EngineCore.deltaTime; } }
	public static float fixedDeltaTime { get { return EngineCore.fixedDeltaTime; } set { EngineCore.fixedDeltaTime = value; } }
	public static float timeScale { get { return EngineCore.timeScale; } set { EngineCore.timeScale = value; } }
}

public static class Screen {
	public static int width { get { return EngineCore.screenWidth; } }
	public static int height { get { return EngineCore.screenHeight; } }
	public static int sleepTimeout { get { return EngineCore.sleepTimeout; } set { EngineCore.sleepTimeout = value; } }
}

public static class SleepTimeout {
	public const int NeverSleep = -1;
	public const int SystemSetting = -2;
}

// Lines go to the console and to Host.Log.
public static class Debug {
	static string Text(object message) { return message == null ? "Null" : message.ToString(); }

	public static void Log(object message) { EngineCore.Write(Text(message)); }
	public static void Log(object message, Object context) { Log(message); }
	public static void LogError(object message) { EngineCore.Write("Error: " + Text(message)); }
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
}

}
