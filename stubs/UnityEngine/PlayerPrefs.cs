// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in a file in Application.persistentDataPath (written by Save and Application.Quit).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

/// <summary>
/// Each key holds one value, an int or a string, in a single dictionary, so GetInt on a string key
/// gives the default. Load empties the dictionary before reading the file back in, and skips lines
/// without three fields.
/// </summary>
public static class PlayerPrefs {
	static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
	static string FilePath { get { return Path.Combine(EngineCore.persistentFolder, "PlayerPrefs.txt"); } }

	public static int GetInt(string key, int defaultValue = 0) {
		object v;
		return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
	}

	public static string GetString(string key, string defaultValue = "") {
		object v;
		return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
	}

	public static void SetInt(string key, int value) { prefs[key] = value; }
	public static void SetString(string key, string value) { prefs[key] = value ?? ""; }

	// One line per key: "i" or "s", the escaped key, the (escaped) value.
	public static void Save() {
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, object> p in prefs)
			lines.Add((p.Value is int ? "i\t" : "s\t") + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value.ToString()));
		Directory.CreateDirectory(EngineCore.persistentFolder);
		File.WriteAllLines(FilePath, lines);
	}

	internal static void Load() {
		prefs.Clear();
		if (!File.Exists(FilePath)) return;
		foreach (string line in File.ReadAllLines(FilePath)) {
			string[] f = line.Split('\t');
			if (f.Length != 3) continue;
			string value = Uri.UnescapeDataString(f[2]);
			prefs[Uri.UnescapeDataString(f[1])] = f[0] == "i" ? (object)int.Parse(value) : value;
		}
	}
}

}
