using UnityEngine;

public class TGCameraResize : MonoBehaviour {

	public Camera cam;
	public float cameraSize = 5.0f;

	// Use this for initialization
	void Start () {
	
		//cameraSize is me working on a 16:9 screen
		//what size to make it?
		
		float originalAspect = 1.7777778f;
		float currentAspect = (float) Screen.width / (float) Screen.height;
		
		// Keeps the width that 16:9 shows. On 4:3 (1.333), size 5 becomes about 6.67.
		cameraSize *= (originalAspect / currentAspect);
		
		cam.orthographicSize = cameraSize;
	
	}
}
