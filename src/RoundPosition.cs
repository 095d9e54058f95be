using UnityEngine;

/// <summary>
/// Has no behaviour; the fields are never used.
/// </summary>
public class RoundPosition : MonoBehaviour {

	Aircraft aircraft;
	Vector3 oldPos;
	Vector3 oldEuler;

	// Use this for initialization
	void Start () {
	}

}
