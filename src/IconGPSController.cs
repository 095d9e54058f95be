using UnityEngine;

/// <summary>
/// Only stores the airport GPS icon texture set in the inspector, with no behaviour of its own.
/// </summary>
public class IconGPSController : MonoBehaviour {
	
	public Texture2D airportGPSIconTexture;

	// Use this for initialization
	void Start () {
	}	
}
