using UnityEngine;

/// <summary>
/// Cargo door of the Space Bus. OpenDoorController requests a change through the static
/// changeState; the door moves for animationTime seconds and settles lowered (open) or raised.
/// Requests made while it moves are dropped.
/// </summary>
public class SpaceOpenDoor : MonoBehaviour {
	public static bool changeState;
	public static bool animating;
	public static bool doorDown;
	public static float animationTime = 2;

	void Awake () {
		// The door starts raised.
		changeState = false;
		animating = false;
		doorDown = false;
	}

	void Update () {
		if(!changeState)
			return;
		changeState = false;
		if(animating)
			return;
		animating = true;
		Invoke("finishAnimation", Mathf.Abs(animationTime));
	}

	void finishAnimation () {
		doorDown = !doorDown;
		animating = false;
	}
}
