// Stand-in for the Unity FS flight toolkit: BreakAircraft, the wheel brakes.
using UnityEngine;

public class BreakAircraft : MonoBehaviour {
	private const float Deceleration = 3f;

	private bool braking;

	public void startBreak() {
		braking = true;
	}

	public void stopBreak() {
		braking = false;
	}

	// One frame of braking while the brake is on: the aircraft's speed drops by Deceleration m/s per second.
	public void breakNow() {
		if (!braking) {
			return;
		}
		Transform t = transform;
		while (t.rigidbody == null) {
			t = t.parent;
		}
		Vector3 velocity = t.rigidbody.velocity;
		float speed = velocity.magnitude;
		if (speed > 0f) {
			t.rigidbody.velocity = velocity * (Mathf.Max(0f, speed - Deceleration * Time.deltaTime) / speed);
		}
	}
}
