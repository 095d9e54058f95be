/*
 * Numbers the aircraft cameras and switches between them. setFirstCam runs every 0.1 seconds until
 * any AircraftCamera exists. It then gives consecutive cameraIndex values to the cockpit,
 * clear-view, orbit, fixed-engine, fixed-wing, velocity and tower cameras that are present, in
 * that order, and activates index 0. Clicking, or releasing C, advances the index with
 * wrap-around. setCamera then enables the matching camera, disables the rest, and re-applies every
 * lens component.
 */
using UnityEngine;

public class ChangeCameraController : MonoBehaviour
{
    private int CurrentCameraIndex;
    private AircraftCamera[] AircraftCameras;
    int ctd;

    private Aircraft aircraft;

	// Use this for initialization
	void Start () 
    {
        InvokeRepeating("setFirstCam", 0.1f, 0.1f);
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Input.GetKeyUp("c"))
        {
            clicked();

            ctd = 0;
        }

        ctd++;
	}

    public void clicked()
    {
        if (AircraftCameras == null)
        {
            // Filled here only when setFirstCam has not stored the cameras yet.
            AircraftCameras = FindObjectsOfType(typeof(AircraftCamera)) as AircraftCamera[];
        }

        if (AircraftCameras != null)
        {
            // Wraps after the last camera: with 4 cameras, index 3 goes back to 0; with none, it
            // stays 0.
            CurrentCameraIndex = (CurrentCameraIndex + 1 >= AircraftCameras.Length) ? 0 : (CurrentCameraIndex + 1);

            setCamera();
        }

        JoystickController.hitCount = 2;
    }

    private void setFirstCam()
    {
        AircraftCameras = FindObjectsOfType(typeof(AircraftCamera)) as AircraftCamera[];
        // Keeps polling until a camera exists; the CancelInvoke below ensures indices are assigned
        // only once.
        if (AircraftCameras != null && AircraftCameras.Length > 0)
        {
            CockpitCam cockpit = FindObjectOfType<CockpitCam>();
            ClearviewCam clear = FindObjectOfType<ClearviewCam>();
            OrbitCam orbit = FindObjectOfType<OrbitCam>();
            FixedEngineCamera fixedEngineCam = FindObjectOfType<FixedEngineCamera>();
            FixedWingCamera fwCam = FindObjectOfType<FixedWingCamera>();
            VelocityCam velCam = FindObjectOfType<VelocityCam>();
            TowerCam towerCam = FindObjectOfType<TowerCam>();

            // Absent types are skipped, so indices stay contiguous. With no orbit camera, cockpit
            // is 0, clear-view 1, fixed-engine 2, and so on. The cycling order follows this list.
            int cameraIndex = 0;

            if (cockpit != null)
            {
                cockpit.cameraIndex = cameraIndex;
                cameraIndex++;
            }

            if (clear != null)
            {
                clear.cameraIndex = cameraIndex;
                cameraIndex++;
            }

            if (orbit != null)
            {
                orbit.cameraIndex = cameraIndex;
                cameraIndex++;
            }
            
            if (fixedEngineCam != null)
            {
                fixedEngineCam.cameraIndex = cameraIndex;
                cameraIndex++;
            }

            if (fwCam != null)
            {
                fwCam.cameraIndex = cameraIndex;
                cameraIndex++;
            }

            if (velCam != null)
            {
                velCam.cameraIndex = cameraIndex;
                cameraIndex++;
            }

            if (towerCam != null)
            {
                towerCam.cameraIndex = cameraIndex;
                cameraIndex++;
            }

            CurrentCameraIndex = 0;
            setCamera();
            CancelInvoke("setFirstCam");
        }
    }

    public void setCamera()
    {
        // Only the camera whose cameraIndex matches is enabled. If none matches, every camera ends
        // up disabled.
        for (int i = 0; i < AircraftCameras.Length; i++)
        {
            if (AircraftCameras[i].cameraIndex == this.CurrentCameraIndex)
            {
                AircraftCameras[i].SetCameraActive(true);
            }
            else
            {
                AircraftCameras[i].SetCameraActive(false);
            }
        }

        // Lens components are found anew on every switch, and each one present is re-applied.
        CorrectLens[] lenses = FindObjectsOfType<CorrectLens>();
        
        foreach (CorrectLens lente in lenses)
        {
            lente.correctLens();
        }

        CorrectLensOnAircraft[] lensAircrafts = FindObjectsOfType<CorrectLensOnAircraft>();

        foreach(CorrectLensOnAircraft lente in lensAircrafts)
        {
            lente.changeBrightness();
        }
    }
}
