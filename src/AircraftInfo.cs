using UnityEngine;

/// <summary>
/// What the mission and cockpit scripts need to know of an aircraft prefab.
/// </summary>
public class AircraftInfo : MonoBehaviour {

	// Prefab names: Resources/Aircraft/<name>, Resources/Mission/<name>/ and the scene's aircraft objects.
	public const string C172="C172";
	public const string B747="B747";
	public const string B757="B757";
	public const string L60XR="L60XR";
	public const string A320="A320";
	public const string SPACEBUS="SPACEBUS";
	public const string MQ9="MQ9";
	public const string B777="B777";
	public const string A380="A380";
	public const string B747CARGO="B747CARGO";

	// Size class; ConfigBezier sizes the climb and the final approach of the route by it.
	public enum AircraftType {
		Light,
		Medium,
		Heavy
	}

	public string aircraftName;
	public AircraftType aircraftType;
	// Speed (world units, metres, per second) given when a landing mission spawns the aircraft in the air.
	public float forcedVelocity;
	public bool hasCockpit;
	// Throttle 0..1 left to the engine that catches fire in an emergency; 0 shuts that engine off.
	public float throttleOnEngineExplosion;
}
