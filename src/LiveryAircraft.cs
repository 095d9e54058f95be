using UnityEngine;

/// <summary>
/// Not a MonoBehaviour, so Unity never calls Start or Update here.
/// </summary>
public class LiveryAircraft {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
