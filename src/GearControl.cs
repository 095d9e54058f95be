using UnityEngine;

/// <summary>
/// Landing gear of the aircraft. GearController and ReplayManager only request a change through
/// the static changeState; the gear then moves for animationTime seconds and settles in the
/// other state. Requests made while it moves are dropped.
/// </summary>
public class GearControl : MonoBehaviour {
	public static bool changeState;
	public static bool animating;
	public static bool gearDown = true;

	const float animationTime = 2;

	void Awake () {
		// Every aircraft starts on the ground with the gear down.
		changeState = false;
		animating = false;
		gearDown = true;
	}

	void Update () {
		if(!changeState)
			return;
		changeState = false;
		if(animating)
			return;
		animating = true;
		// A change made while the flight is recorded is flagged for the replay.
		ReplayManager replay = ReplayManager.sharedInstance();
		if(replay != null && replay.isRecording())
			replay.landingGear = 1;
		Invoke("finishAnimation", animationTime);
	}

	void finishAnimation () {
		gearDown = !gearDown;
		animating = false;
	}
}
