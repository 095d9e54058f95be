using UnityEngine;

/// <summary>
/// One point of a street line in the street files; a point at x and z of -999 ends a line.
/// </summary>
[System.Serializable]
public class StreetPersist {
	public float x;
	public float y;
	public float z;
}
