using UnityEngine;

/// <summary>
/// Keeps the device tilt that counts as the stick's centre for JoystickManche.
/// </summary>
public static class CalibrationManager {
	public static Vector3 neutral = Vector3.zero;

	/// <summary>
	/// The current tilt becomes neutral.
	/// </summary>
	public static void Calibrate () {
		neutral = Input.acceleration;
	}
}
