// Stand-in for the Unity FS flight toolkit: AircraftCamera and its kinds, the aircraft's switchable cameras.
using UnityEngine;

public class AircraftCamera : MonoBehaviour {
	public int cameraIndex;

	public virtual void SetCameraActive(bool active) {
		GetComponent<Camera>().enabled = active;
	}

	// Looks ahead along the aircraft again.
	public void centerView() {
		transform.localRotation = Quaternion.identity;
	}
}

public class CockpitCam : AircraftCamera {
	public static bool cockpitCamIsActive;

	public override void SetCameraActive(bool active) {
		base.SetCameraActive(active);
		cockpitCamIsActive = active;
	}
}

public class ClearviewCam : AircraftCamera {
	public static bool clearCamIsActive;

	public override void SetCameraActive(bool active) {
		base.SetCameraActive(active);
		clearCamIsActive = active;
	}
}

public class OrbitCam : AircraftCamera {
	public static bool orbitCamIsActive;

	private Vector3 startLocalPosition;
	private Quaternion startLocalRotation;

	void Awake() {
		startLocalPosition = transform.localPosition;
		startLocalRotation = transform.localRotation;
	}

	public override void SetCameraActive(bool active) {
		base.SetCameraActive(active);
		orbitCamIsActive = active;
	}

	// Back to where the camera was placed on the aircraft.
	public void resetCameraPosition() {
		transform.localPosition = startLocalPosition;
		transform.localRotation = startLocalRotation;
	}
}

public class FixedEngineCamera : AircraftCamera {
}

public class FixedWingCamera : AircraftCamera {
}

public class VelocityCam : AircraftCamera {
}

public class TowerCam : AircraftCamera {
}
