using UnityEngine;

/// <summary>
/// The pitch and roll stick, on the lever GUITexture. With the accelerometer the device tilt away
/// from the calibrated neutral moves the stick; otherwise a finger inside the lever's reach drags
/// the lever. The stick goes to the "ELEVATOR" (pitch) and "AILERON" (roll) control surfaces.
/// </summary>
public class JoystickManche : MonoBehaviour {
	public static bool usingAccelerometer;

	// Lever travel in pixels from its centre, and the tilt that gives a full deflection.
	public float range = 60;
	public float tiltForFullInput = 0.5f;

	private GUITexture lever;
	private Rect leverRect;
	private float pitch;
	private float roll;
	private ControlSurface[] elevators;
	private ControlSurface[] ailerons;

	void Start () {
		lever = GetComponent<GUITexture>();
		leverRect = lever.pixelInset;
	}

	void Update () {
		pitch = 0;
		roll = 0;
		if(usingAccelerometer) {
			Vector3 tilt = Input.acceleration - CalibrationManager.neutral;
			roll = Mathf.Clamp(tilt.x / tiltForFullInput, -1, 1);
			pitch = Mathf.Clamp(tilt.y / tiltForFullInput, -1, 1);
		} else {
			float centerX = leverRect.x + leverRect.width / 2;
			float centerY = leverRect.y + leverRect.height / 2;
			foreach(Touch touch in Input.touches) {
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					continue;
				float dx = (touch.position.x - centerX) / range;
				float dy = (touch.position.y - centerY) / range;
				// A finger beyond twice the reach belongs to another control.
				if(dx * dx + dy * dy > 4)
					continue;
				roll = Mathf.Clamp(dx, -1, 1);
				pitch = Mathf.Clamp(dy, -1, 1);
				break;
			}
			// Releasing the lever puts it back in the centre.
			lever.pixelInset = new Rect(leverRect.x + roll * range, leverRect.y + pitch * range, leverRect.width, leverRect.height);
		}

		if(elevators == null || elevators.Length + ailerons.Length == 0) {
			// The aircraft may spawn after the HUD, so the surfaces are looked up until found.
			elevators = getSurfaces("ELEVATOR");
			ailerons = getSurfaces("AILERON");
		}
		foreach(ControlSurface surface in elevators)
			surface.Controller.SetManualInputMinusOneToOne(pitch);
		foreach(ControlSurface surface in ailerons)
			surface.Controller.SetManualInputMinusOneToOne(roll);
	}

	private static ControlSurface[] getSurfaces (string tag) {
		GameObject[] objects = GameObject.FindGameObjectsWithTag(tag);
		System.Collections.Generic.List<ControlSurface> surfaces = new System.Collections.Generic.List<ControlSurface>();
		foreach(GameObject go in objects) {
			ControlSurface surface = go.GetComponent<ControlSurface>();
			if(surface != null) {
				surface.Controller.SetInputSource(InputController.InputSource.Manual);
				surfaces.Add(surface);
			}
		}
		return surfaces.ToArray();
	}
}
