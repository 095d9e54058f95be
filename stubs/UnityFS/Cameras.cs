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

// A kind of camera that reports whether one of its own is the active camera; one that is destroyed (scene change)
// no longer counts.
public class ReportingCamera<T> : AircraftCamera where T : ReportingCamera<T> {
	static T activeCamera;

	protected static bool isActive { get { return activeCamera != null; } }

	public override void SetCameraActive(bool active) {
		base.SetCameraActive(active);
		activeCamera = active ? (T)this : null;
	}
}

public class CockpitCam : ReportingCamera<CockpitCam> {
	public static bool cockpitCamIsActive { get { return isActive; } }
}

public class ClearviewCam : ReportingCamera<ClearviewCam> {
	public static bool clearCamIsActive { get { return isActive; } }
}

public class OrbitCam : ReportingCamera<OrbitCam> {
	public static bool orbitCamIsActive { get { return isActive; } }

	private Vector3 startLocalPosition;
	private Quaternion startLocalRotation;

	void Awake() {
		startLocalPosition = transform.localPosition;
		startLocalRotation = transform.localRotation;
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
