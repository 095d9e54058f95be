// Stand-in for the Unity FS flight toolkit: Aircraft, the flying body, with a minimal flight model.
using UnityEngine;

public class Aircraft : MonoBehaviour {
	private const float MaxClimbRate = 10f;

	private Wing[] wings;

	void Start() {
		wings = GetComponentsInChildren<Wing>();
	}

	// Minimal flight model, as the engine stand-in has no gravity: lift = sum of the enabled wings'
	// liftCoefficient * airspeed^2 (m/s), weight = mass * 9.81. While lift < weight the aircraft holds its
	// height (vertical speed 0); above it, it climbs at (lift - weight) / mass m/s, at most MaxClimbRate.
	void FixedUpdate() {
		Rigidbody body = rigidbody;
		if (body.isKinematic) {
			return;
		}
		Vector3 velocity = body.velocity;
		float speed = velocity.magnitude;
		float lift = 0f;
		foreach (Wing wing in wings) {
			if (wing.enabled) {
				lift += wing.liftCoefficient * speed * speed;
			}
		}
		float weight = body.mass * 9.81f;
		velocity.y = lift < weight ? 0f : Mathf.Min((lift - weight) / body.mass, MaxClimbRate);
		body.velocity = velocity;
	}

	public float GetAirspeedKnots() {
		return rigidbody.velocity.magnitude * 1.94384f;
	}

	public float GetRateOfClimbFPM() {
		return rigidbody.velocity.y * 196.85f;
	}
}
