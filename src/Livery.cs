using UnityEngine;

/// <summary>
/// One livery read by LiveryController: its icon, its aircraft texture and its label.
/// </summary>
public class Livery {
	public string aircraftName;
	public Texture2D aircraftTexture;
	public Texture2D iconTexture;
}
