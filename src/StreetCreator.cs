using UnityEngine;

/// <summary>
/// Holds the street materials; the static copy lets StreetColisor give them to the strips it
/// builds. It must be set before any street loads.
/// </summary>
public class StreetCreator : MonoBehaviour {
	public Material[] listOfMaterials;
	public static Material[] listOfMaterialsStatic;

	void Start () {
		listOfMaterialsStatic = listOfMaterials;
	}
}
