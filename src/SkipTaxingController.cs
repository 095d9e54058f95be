/*
 * Lets the player skip taxiing. Polling every 0.1 s finds the Aircraft and then the
 * MissionCreator. After that, a click on the button or the K key either ends the mission, if the
 * aircraft has already taken off, or moves the aircraft straight to the takeoff spot. Once a
 * second the sprite is shown or hidden to match the static isPathFindingActive flag, which this
 * class never sets.
 */
using UnityEngine;

public class SkipTaxingController : MonoBehaviour {
	
	MissionCreator missionCreator;
	Aircraft aircraft;
	
	public UISprite buttonSkip;
	
	public static bool isPathFindingActive = false;
	
	// Use this for initialization
	void Start () {
		
		buttonSkip = gameObject.GetComponent<UISprite>();
		InvokeRepeating("findAircraft", 0.1f, 0.1f);
		InvokeRepeating("checkButtonActive", 1f, 1f);
	}
	
	public void findAircraft()
	{
		aircraft = FindObjectOfType(typeof(Aircraft)) as Aircraft;
		if (aircraft != null)
		{
			missionCreator = FindObjectOfType(typeof(MissionCreator)) as MissionCreator;
			if (missionCreator != null)
			{
				// Polling stops only when both objects are found, so it keeps running while an
				// Aircraft exists without a MissionCreator.
				CancelInvoke("findAircraft");
			}
		}
	}
	
	public void OnClicked(){
		// This guard also covers the K key, because Update goes through OnClicked.
		if (!isPathFindingActive)
			return;
		
		if (MissionCreator.alreadyTakeOff)
		{
			missionCreator.endMission();
		}
		else
		{
			WheelSmokeBreak[] wheels =	aircraft.GetComponentsInChildren<WheelSmokeBreak>();
			foreach(WheelSmokeBreak w in wheels)
			{
				// Wheel smoke is held off for 5 seconds on each wheel before the jump.
				w.doNotSmokeForXSeconds( 5 );
			}
			
			aircraft.transform.position = missionCreator.airportManager.GetTakeOffPosition(new Vector3(0.0f, 1.0f, 0.0f));
			float y_rotation = missionCreator.airportManager.apmTakeoff.eulerAngles.y ;
			// Pitch and roll are cleared and the heading is reversed: an apmTakeoff yaw of 90
			// gives 270.
			aircraft.transform.eulerAngles= new Vector3(0, y_rotation + 180, 0);
			aircraft.rigidbody.velocity = Vector3.zero;
			
			OrbitCam orbitCam = aircraft.GetComponentInChildren<OrbitCam>();
			orbitCam.resetCameraPosition();
		}
	}
	
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.K))
		{
			OnClicked ();
		}
	}
	
	void checkButtonActive(){
		buttonSkip.enabled = isPathFindingActive;
	}
}
