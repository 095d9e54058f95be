/*
 * Computes a lens-flare brightness for this object from its distance to the camera marked by
 * CameraForLens, refreshed every half second. CorrectLensOnAircraft reads flareBrightness,
 * distance and cameraFieldofView from it. Without such a camera nothing is scheduled and
 * brightness stays 0.
 */
using UnityEngine;

public class CorrectLens : MonoBehaviour {
    public float flareDivisor = 18;
    public float minimumSize = 0.1f;
    public float divisorField = 15;

    [HideInInspector]
    public float flareBrightness = 0;

    [HideInInspector]
    public float distance = 0;
    private GameObject objCamera;
    private Camera cam;

    [HideInInspector]
    public float cameraFieldofView;

    // Use this for initialization
	void Start () {
        CameraForLens obj = FindObjectOfType<CameraForLens>();
        
        if (obj != null)
        {
            objCamera = obj.gameObject;
            cam = objCamera.GetComponent<Camera>();
            flareBrightness = 0;
            
            InvokeRepeating("correctLens", 0.5f, 0.5f);
        }
	}

    public void correctLens()
    {
        if (objCamera != null)
        {
            distance = Vector3.Distance(objCamera.transform.position, transform.position);
            
            // Brightness falls inversely with distance and is finally clamped between mSize and 1.
            // Example: divisor 18 at 36 units gives 0.5.
            flareBrightness = flareDivisor / distance;
            
            cameraFieldofView = cam.fieldOfView;
            float mSize = minimumSize;
            // Any field of view other than 60 counts as zoomed: brightness scales by
            // fov/divisorField capped at 1, and the floor halves. Example: fov 7.5 with
            // divisorField 15 turns 0.5 into 0.25, and the floor drops to 0.05.
            if (cameraFieldofView != 60f)
            {
                float div = cameraFieldofView / divisorField; // dependendo do field Ã¨ bom dividir por 15
                div = div > 1 ? 1 : div;
                flareBrightness *= div;
                mSize = minimumSize/2f;
            }

            flareBrightness = flareBrightness > 1 ? 1 : (flareBrightness < mSize) ? mSize : flareBrightness;

        }
    }

}
