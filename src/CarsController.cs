using UnityEngine;

public class CarsController : MonoBehaviour {
    public float force;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // A constant push along world forward, applied every frame, so it depends on frame rate.
        rigidbody.AddForce(Vector3.forward * force);
	}
}
