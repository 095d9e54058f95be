using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset host with the game's data folders and its own persistent-data folder.
public abstract class GameTest : IDisposable {
	protected readonly string persistent = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "Assembly-CSharp.csproj"))) root = Path.GetDirectoryName(root);
		Directory.SetCurrentDirectory(root);
		Host.Reset();
		Host.SetFolders("src/Resources", "src/StreamingAssets", persistent);
	}

	public void Dispose() {
		Host.Reset();
		if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
	}
}
