// Stand-in for the Unity FS flight toolkit: the aircraft's parts ControlSurface, Wing, MirrorWing, CenterOfGravity.
using UnityEngine;

public class ControlSurface : MonoBehaviour {
	public InputController Controller = new InputController();
}

public class Wing : MonoBehaviour {
	// Lift (N) per squared airspeed (m/s); Aircraft sums it over its enabled wings.
	public float liftCoefficient = 1f;
}

public class MirrorWing : MonoBehaviour {
}

public class CenterOfGravity : MonoBehaviour {
}
