// Stand-in for the Unity FS flight toolkit: Engine, pushes its aircraft forward as the throttle sets.
using UnityEngine;

public class Engine : MonoBehaviour {
	public enum EngineState { Off, Running }

	public EngineState CurrentEngineState = EngineState.Running;
	public InputController ThrottleController = new InputController();
	public float MaxRPM = 2700f;
	public float IdleRPM = 700f;
	public float ForceAtMaxRPM = 5000f;

	private Rigidbody body;

	void Start() {
		Transform t = transform;
		while (t.rigidbody == null) {
			t = t.parent;
		}
		body = t.rigidbody;
	}

	// The throttle (0..1 of the input), or 0 while Off.
	public float GetEnginePowerZeroToOne() {
		if (CurrentEngineState == EngineState.Off) {
			return 0f;
		}
		return Mathf.Max(0f, ThrottleController.GetInputMinusOneToOne());
	}

	public float GetRPM() {
		if (CurrentEngineState == EngineState.Off) {
			return 0f;
		}
		return IdleRPM + (MaxRPM - IdleRPM) * GetEnginePowerZeroToOne();
	}

	void FixedUpdate() {
		if (CurrentEngineState != EngineState.Off) {
			body.AddForce(transform.forward * (ForceAtMaxRPM * GetEnginePowerZeroToOne()));
		}
	}
}
