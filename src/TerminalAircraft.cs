using UnityEngine;

/// <summary>
/// An aircraft of the menu: its prefab name and, once spawned at the terminal, its object.
/// </summary>
[System.Serializable]
public class TerminalAircraft {
	public string prefabName;
	public GameObject aircraft;
}
