// Stand-in for the Unity FS flight toolkit: the aircraft's parts ControlSurface, Wing, MirrorWing, CenterOfGravity.
using UnityEngine;

public class ControlSurface : MonoBehaviour {
	public InputController Controller = new InputController();
	// Degrees about the hinge (local x) at full input.
	public float maxDeflection = 20f;

	private Quaternion startLocalRotation;

	void Awake() {
		startLocalRotation = transform.localRotation;
	}

	void Update() {
		transform.localRotation = startLocalRotation * Quaternion.Euler(Controller.GetInputMinusOneToOne() * maxDeflection, 0f, 0f);
	}
}

public class Wing : MonoBehaviour {
	// Lift (N) per squared airspeed (m/s); Aircraft sums it over its enabled wings.
	public float liftCoefficient = 1f;
}

public class MirrorWing : MonoBehaviour {
}

public class CenterOfGravity : MonoBehaviour {
}
