using UnityEngine;

/// <summary>
/// Keeps the camera facing the pivot on every frame; maxY and minY are never used here.
/// </summary>
public class RotationCamera : MonoBehaviour {

	public Transform pivot;
	public float maxY, minY;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		transform.LookAt (pivot);

	}
}
