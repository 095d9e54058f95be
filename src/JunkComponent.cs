using UnityEngine;

/// <summary>
/// Points back to the building or street record a scene object was built from.
/// </summary>
public class JunkComponent : MonoBehaviour {
	public int id;
	public BuildingPersist infosBuilding;
	public StreetPersist infosStreet;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
