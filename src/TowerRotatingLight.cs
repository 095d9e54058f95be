using UnityEngine;

public class TowerRotatingLight : MonoBehaviour {
	public Vector3 rotation;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The rotation is applied each frame, so the spin speed follows the frame rate.
		transform.Rotate(rotation);
	}
}
