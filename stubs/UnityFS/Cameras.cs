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
	// The active camera of this kind; one that is destroyed (scene change) no longer counts.
	static CockpitCam activeCamera;
	public static bool cockpitCamIsActive { get { return activeCamera != null; } }

	public override void SetCameraActive(bool active) {
		base.SetCameraActive(active);
		activeCamera = active ? this : null;
	}
}

public class ClearviewCam : AircraftCamera {
	// The active camera of this kind; one that is destroyed (scene change) no longer counts.
	static ClearviewCam activeCamera;
	public static bool clearCamIsActive { get { return activeCamera != null; } }

	public override void SetCameraActive(bool active) {
		base.SetCameraActive(active);
		activeCamera = active ? this : null;
	}
}

public class OrbitCam : AircraftCamera {
	// The active camera of this kind; one that is destroyed (scene change) no longer counts.
	static OrbitCam activeCamera;
	public static bool orbitCamIsActive { get { return activeCamera != null; } }

	private Vector3 startLocalPosition;
	private Quaternion startLocalRotation;

	void Awake() {
		startLocalPosition = transform.localPosition;
		startLocalRotation = transform.localRotation;
	}

	public override void SetCameraActive(bool active) {
		base.SetCameraActive(active);
		activeCamera = active ? this : null;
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
