using UnityEngine;

/// <summary>
/// One ring place on the route NewApproachingVector builds; state 1 once the aircraft has come close.
/// </summary>
public class Positioning {
	public Vector3 pos;
	public Quaternion rot;
	public int indice;
	public int state;
}
