using System;
using UnityEngine;

/// <summary>
/// Holds the mission's takeoff and landing runways. Each runway end is a scene object named after it
/// (e.g. "LFPG_27L"), placed at the threshold with its forward along the runway heading.
/// </summary>
public class AirportManager : MonoBehaviour {

	public enum Airports {
		LFPG,
		LFPO
	}

	public enum AirportRunways {
		LFPG_08L,
		LFPG_26R,
		LFPG_08R,
		LFPG_26L,
		LFPG_09L,
		LFPG_27R,
		LFPG_09R,
		LFPG_27L,
		LFPO_02,
		LFPO_20,
		LFPO_06,
		LFPO_24,
		LFPO_08,
		LFPO_26,
		NOT_ON_THE_LIST
	}

	// The airports' scene objects, switched on when a mission starts.
	public GameObject[] airports=new GameObject[0];

	[HideInInspector] public AirportRunways runwayTakeoff=AirportRunways.NOT_ON_THE_LIST;
	[HideInInspector] public AirportRunways runwayLanding=AirportRunways.NOT_ON_THE_LIST;
	[HideInInspector] public Airports airportTakeoff;
	[HideInInspector] public Airports airportLanding;
	// The far end of the takeoff runway: it faces the way back, so its yaw + 180 is the takeoff heading.
	[HideInInspector] public Transform apmTakeoff;

	public void setTakeoffRunway(string runway) {
		runwayTakeoff=(AirportRunways)Enum.Parse(typeof(AirportRunways),runway);
		airportTakeoff=runway.StartsWith(Airports.LFPO.ToString())?Airports.LFPO:Airports.LFPG;
	}

	public void setLandingRunway(string runway) {
		runwayLanding=(AirportRunways)Enum.Parse(typeof(AirportRunways),runway);
		airportLanding=runway.StartsWith(Airports.LFPO.ToString())?Airports.LFPO:Airports.LFPG;
	}

	public void TurnAirportsOn() {
		foreach(GameObject airport in airports) {
			airport.SetActive(true);
		}
		if(runwayTakeoff!=AirportRunways.NOT_ON_THE_LIST) {
			apmTakeoff=FindRunwayEnd(OppositeEnd(runwayTakeoff));
		}
	}

	///<summary>
	///Where a flight starts or ends at a runway end: the holding point beside its threshold, to the
	///right of the centreline (45 m for light aircraft, 90 m for the others). Returns x, y, z and the
	///runway heading.
	///</summary>
	public float[] getStartOrEndPosition(AirportRunways runway, AircraftInfo info) {
		Transform end=FindRunwayEnd(runway);
		float holdingDistance=info.aircraftType==AircraftInfo.AircraftType.Light?45f:90f;
		Vector3 position=end.position+end.right*holdingDistance;
		return new float[] {position.x,position.y,position.z,end.eulerAngles.y};
	}

	///<summary>
	///The threshold of the takeoff runway, on the centreline, moved by offset
	///</summary>
	public Vector3 GetTakeOffPosition(Vector3 offset) {
		return FindRunwayEnd(runwayTakeoff).position+offset;
	}

	public GameObject getLandingRunway() {
		return FindRunwayEnd(runwayLanding).gameObject;
	}

	internal static Transform FindRunwayEnd(AirportRunways runway) {
		return GameObject.Find(runway.ToString()).transform;
	}

	// The other end of the same runway: the number + 18 (mod 36), L and R swapped; e.g. LFPG_09L -> LFPG_27R.
	private static AirportRunways OppositeEnd(AirportRunways runway) {
		string[] parts=runway.ToString().Split('_');
		int number=int.Parse(parts[1].Substring(0,2));
		number=number>18?number-18:number+18;
		string side=parts[1].Substring(2).Replace("L","r").Replace("R","L").ToUpper();
		return (AirportRunways)Enum.Parse(typeof(AirportRunways),parts[0]+"_"+number.ToString("00")+side);
	}
}
