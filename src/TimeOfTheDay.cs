/*
 * Each frame, compares the static lightsOn flag with the last applied state and, only when they
 * differ, switches this object's Light and all its children on or off.
 */
using UnityEngine;

public class TimeOfTheDay : MonoBehaviour {

	public static int WHEATER_CLEAR_SKY = 0;
	public static int WHEATER_SOME_CLOUDS = 1;
	public static int WHEATER_RAINING = 2;
	public static int WHEATER_THUNDER_STORM = 3;

	// Set to true for lights on, false for lights off
	public static bool lightsOn = false;

	// Set to -1 to random a wheater!
	public static int wheater = -1;

	private Light light;
	private bool lightState = false;

	void Start () {
		// Without a Light, setLight returns before updating lightState, so while lightsOn is true
		// Update calls it every frame.
		light = (Light) gameObject.GetComponent("Light");
		if(light == null){
			return;
		}

		setLight(lightsOn);
	}

	void Update(){
		if(lightState != lightsOn){
			setLight(lightsOn);
		}
	}

	private void setLight(bool on){
		
		if(light == null){
			return;
		}
		
		lightState = lightsOn;
		light.enabled = on;
		
		// The true argument includes inactive children, so switching on can reactivate them; this
		// object itself is skipped so the script keeps running.
		Transform[] children =	gameObject.GetComponentsInChildren<Transform>(true);
		foreach (Transform child in children){
			if(child.gameObject != gameObject)
				child.gameObject.SetActive(on);
		}
	}


}
