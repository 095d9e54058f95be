// Stand-in for the Unity engine (UnityEngine): Input, KeyCode, Touch, TouchPhase; the values are set by the host.
using System.Collections.Generic;

namespace UnityEngine {

/// <summary>
/// Keys are sets of lower-case names: each NextFrame moves keys into lastKeys and copies the host's
/// keys in, so a key counts as down or up only in the frame where the sets differ.
/// </summary>
public static class Input {
	// Keys by Unity's lower-case names; mouse buttons as "mouse 0".
	internal static readonly HashSet<string> hostKeys = new HashSet<string>(), keys = new HashSet<string>(), lastKeys = new HashSet<string>();
	internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

	internal static void Set(HashSet<string> set, string name, bool down) {
		if (down) set.Add(name);
		else set.Remove(name);
	}

	internal static void NextFrame() {
		lastKeys.Clear();
		lastKeys.UnionWith(keys);
		keys.Clear();
		keys.UnionWith(hostKeys);
	}

	internal static void Clear() {
		hostKeys.Clear(); keys.Clear(); lastKeys.Clear(); axes.Clear();
		Host.MousePosition = Vector3.zero;
		Host.Touches = new Touch[0];
		Host.Acceleration = Vector3.zero;
	}

	// KeyCode.K is "k", Escape "escape".
	static string KeyName(KeyCode key) { return key.ToString().ToLowerInvariant(); }

	static bool Down(string name) { return keys.Contains(name) && !lastKeys.Contains(name); }
	static bool Up(string name) { return !keys.Contains(name) && lastKeys.Contains(name); }

	public static bool GetKey(string name) { return keys.Contains(name.ToLowerInvariant()); }
	public static bool GetKey(KeyCode key) { return keys.Contains(KeyName(key)); }
	public static bool GetKeyDown(string name) { return Down(name.ToLowerInvariant()); }
	public static bool GetKeyDown(KeyCode key) { return Down(KeyName(key)); }
	public static bool GetKeyUp(string name) { return Up(name.ToLowerInvariant()); }

	public static bool GetMouseButtonDown(int button) { return Down("mouse " + button); }
	public static bool GetMouseButtonUp(int button) { return Up("mouse " + button); }
	public static Vector3 mousePosition { get { return Host.MousePosition; } }

	/// <summary>
	/// An axis that was never set gives 0 in this stub, while Unity throws an ArgumentException.
	/// </summary>
	public static float GetAxis(string axisName) {
		float v;
		return axes.TryGetValue(axisName, out v) ? v : 0;
	}

	public static Touch[] touches { get { return (Touch[])Host.Touches.Clone(); } }
	public static Vector3 acceleration { get { return Host.Acceleration; } }
}

public enum KeyCode { Escape = 27, K = 107, P = 112 }

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public Vector2 position { get; set; }
	public TouchPhase phase { get; set; }
}

}
