using UnityEngine;

/// <summary>
/// Turns its object by axisSpeed degrees per second around each local axis while enabled.
/// </summary>
public class RotateGameObject : MonoBehaviour {
	public Vector3 axisSpeed;

	void Update () {
		transform.Rotate(axisSpeed * Time.deltaTime);
	}
}
