using UnityEngine;

/// <summary>
/// On the aircraft's "Wheels" object: while spin is set, the wheel models turn around their x axis.
/// </summary>
public class SpiningWheels : MonoBehaviour {
	public bool spin;
	public Transform[] wheels;
	public float degreesPerSecond = 360;

	void Update () {
		if(!spin || wheels == null)
			return;
		foreach(Transform wheel in wheels)
			wheel.Rotate(new Vector3(degreesPerSecond * Time.deltaTime, 0, 0));
	}
}
