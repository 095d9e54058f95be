using UnityEngine;

/// <summary>
/// On a wheel with a WheelCollider: puts a puff of smokePrefab where the wheel touches the ground
/// after being in the air, unless doNotSmokeForXSeconds holds it off.
/// </summary>
public class WheelSmokeBreak : MonoBehaviour {
	public GameObject smokePrefab;
	public float smokeLifeTime = 2;

	private WheelCollider wheel;
	private bool wasGrounded = true;
	private float noSmokeTime;

	void Start () {
		wheel = GetComponent<WheelCollider>();
	}

	void Update () {
		noSmokeTime -= Time.deltaTime;
		bool grounded = wheel.isGrounded;
		if(grounded && !wasGrounded && noSmokeTime <= 0 && smokePrefab != null) {
			GameObject smoke = Instantiate(smokePrefab, transform.position, Quaternion.identity) as GameObject;
			Destroy(smoke, smokeLifeTime);
		}
		wasGrounded = grounded;
	}

	public void doNotSmokeForXSeconds (float seconds) {
		noSmokeTime = seconds;
	}
}
