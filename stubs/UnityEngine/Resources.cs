// Stand-in for the Unity engine (UnityEngine): Resources (text, bytes and png files from the host's resources folder; prefabs the host registered) and TextAsset.
using System;
using System.IO;
using System.Text;

namespace UnityEngine {

public static class Resources {
	static readonly string[] textExtensions = { ".txt", ".bytes" };

	public static Object Load(string path) { return Load(path, typeof(Object)); }

	// The same path gives the same object each time; missing gives null.
	public static Object Load(string path, Type systemTypeInstance) {
		GameObject prefab;
		if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && EngineCore.prefabs.TryGetValue(path, out prefab) && prefab) return prefab;
		if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			foreach (string ext in textExtensions) {
				string file = Path.Combine(EngineCore.resourcesFolder, path + ext);
				if (File.Exists(file)) return Cached(file, () => new TextAsset(File.ReadAllBytes(file)));
			}
		if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D))) {
			string file = Path.Combine(EngineCore.resourcesFolder, path + ".png");
			if (File.Exists(file))
				return Cached(file, () => {
					Texture2D t = new Texture2D(2, 2);
					t.LoadPng(File.ReadAllBytes(file));
					return t;
				});
		}
		return null;
	}

	static Object Cached(string file, Func<Object> load) {
		Object o;
		if (!EngineCore.resources.TryGetValue(file, out o) || !o) {
			o = load();
			o.name = Path.GetFileNameWithoutExtension(file);
			EngineCore.resources[file] = o;
		}
		return o;
	}

	public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
}

public class TextAsset : Object {
	readonly byte[] data;

	internal TextAsset(byte[] data) { this.data = data; }

	public string text { get { return Decode(data); } }

	// UTF-8, or the encoding its byte order mark names (WWW.text reads the same way).
	internal static string Decode(byte[] data) {
		using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
			return reader.ReadToEnd();
	}

	public byte[] bytes { get { return data; } }
}

}
