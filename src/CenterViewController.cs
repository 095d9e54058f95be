/*
 * On click, re-centres the view of whichever of the cockpit, clear-view and orbit cameras report
 * themselves active through their static flags.
 */
using UnityEngine;

public class CenterViewController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void clicked()
	{
        // The checks are independent, so every camera whose flag is set gets re-centred.
        if (CockpitCam.cockpitCamIsActive)
        {
            CockpitCam cockpit = FindObjectOfType<CockpitCam>();
            cockpit.centerView();
        }
        if (ClearviewCam.clearCamIsActive)
        {
            ClearviewCam ext = FindObjectOfType<ClearviewCam>();
            ext.centerView();
        }
        if (OrbitCam.orbitCamIsActive)
        {
            OrbitCam orbit = FindObjectOfType<OrbitCam>();
            orbit.centerView();
        }
    }
}
