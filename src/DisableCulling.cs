/*
 * Ten seconds after start, turns off occlusion culling on every enabled camera and logs each one
 * as an error.
 */
using UnityEngine;

public class DisableCulling : MonoBehaviour {

	void Start () 
	{
		Invoke("Disable",10.0f);
	}

	void Disable()
	{
		foreach(Camera camera in Camera.allCameras )
		{
			camera.useOcclusionCulling = false;
			Debug.LogError("Disable useOcclusionCulling: "+camera.gameObject.name);
		}
	}
}
