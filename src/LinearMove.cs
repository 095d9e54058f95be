/*
 * Moves the object each physics step along its own local axes, with each component of linearSpeed
 * in units per second.
 */
using UnityEngine;

public class LinearMove : MonoBehaviour {
	public Vector3 linearSpeed;
	void FixedUpdate ()
	{
		// Zero components are skipped.
		if(linearSpeed.z != 0)
			transform.position += transform.forward * linearSpeed.z * Time.fixedDeltaTime;

		if(linearSpeed.y != 0)
			transform.position += transform.up * linearSpeed.y * Time.fixedDeltaTime;

		if(linearSpeed.x != 0)
			transform.position += transform.right * linearSpeed.x * Time.fixedDeltaTime;
	}
}
