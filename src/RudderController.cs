using UnityEngine;
using System.Collections;

/// <summary>
/// Sends the yaw axis or the on-screen slider to every "RUDDER" control surface and steers the nose
/// wheel.
/// </summary>
public class RudderController : MonoBehaviour
{
	
	private ControlSurface[] rudder; //Creates a location to assign control surfaces that have the tag, "RUDDER"
	private float manual; //The input from this script if we aren't using keyboard or controller
	private Rect originalButtonSize;//Saves the original size of the "-" and "+" buttons so we can return back to it later.
	private Rect doubleButtonSize;//Allows us to expand the "-" and "+" buttons so its easier to hit on a computer touch screen.
	[HideInInspector]
	public UISlider slider;//Gets the actual slider element so we know the slider values
	[HideInInspector]
	public float input0To1;
	private Aircraft aircraft;
	
	GameObject frontWheel;
	
	void Start ()
	{
		input0To1 = 0.5f;
		slider = gameObject.GetComponent<UISlider>();
		// Polls every 0.1 s until an Aircraft exists; FixedUpdate does nothing before that.
		InvokeRepeating("findAircraft", 0.1f, 0.1f);
	}
	
	void findAircraft()
	{
		aircraft = FindObjectOfType(typeof(Aircraft)) as Aircraft;
		if (aircraft != null)
		{
			CancelInvoke("findAircraft");
			frontWheel = GameObject.FindGameObjectWithTag ("FRONT_WHEEL");
		}
	}
	
	void FixedUpdate ()
	{
		if (aircraft == null)
		{
			return;
		}
		
		bool ruddercontroldetected = false;
		manual = Input.GetAxis("Yaw");
		
		if (manual != 0)
			ruddercontroldetected = true;
		
		if (!ruddercontroldetected)
		{
			// Maps the slider's 0..1 to -1..1, so 0.75 gives 0.5.
			manual = input0To1 * 2 - 1;
		}
		else
		{
			// Mirrors axis input back onto the slider, so -1 gives 0 and 1 gives 1.
			slider.value = (manual + 1) / 2.0f;
		}

		manual = manual > 1 ? 1 : (manual < -1 ? -1 : manual);

		// While hitCount is zero or less, the rudder recentres every step, overriding both the
		// slider and the axis.
		if (JoystickController.hitCount <= 0)
		{
			input0To1 = 0.5f;
			manual = input0To1 * 2 - 1;
			slider.value = (manual + 1) / 2.0f;
		}		
	
		if(rudder != null)
		{
				foreach(ControlSurface Rud in rudder)
				{
					//For every surface in the "RUDDER" tag, get the input controller and give it control with the value given from input selected
					Rud.Controller.SetManualInputMinusOneToOne(manual);
				}
			
			float frontWheelAngle = manual * 35.0f;
			// The nose wheel stays straight within ±10 degrees. With the 35 degree range, any
			// input up to about ±0.29 gives 0.
			frontWheelAngle = frontWheelAngle <= 10 && frontWheelAngle >= -10 ? 0 : frontWheelAngle;
			if (frontWheel != null)
				frontWheel.transform.localEulerAngles = new Vector3(frontWheel.transform.localEulerAngles.x, frontWheelAngle, frontWheel.transform.localEulerAngles.z);
		}
		else
		{
			try
			{
				// An exception is swallowed and the lookup runs again next step. An empty result
				// is kept, so the lookup does not repeat after that.
				rudder = getSurface("RUDDER");
				foreach(ControlSurface Rud in rudder)
				{
					Rud.Controller.SetInputSource(InputController.InputSource.Manual);
				}
			}
			catch
			{
				rudder = null;
			}
		}
	}
	
	public void onValueChange()
	{
		if (slider != null)
		{
			input0To1 = slider.value;
		}
		
		// Keeping hitCount above zero stops FixedUpdate from recentring the slider the user just
		// moved.
		JoystickController.hitCount = 2;
	}
	
	/// <summary>
	/// Returns the ControlSurface of each object with the tag and skips objects without one.
	/// Returns an empty array when nothing matches.
	/// </summary>
	public ControlSurface[] getSurface ( string tag){
		//Get all game objects with the current tag
		GameObject[] gameObjectArr = GameObject.FindGameObjectsWithTag (tag);
		//Create a place to store the ControlSurface components from the gameobjects
		ArrayList componentList = new ArrayList ();
		//For every gameobject loop
		foreach (GameObject go in gameObjectArr) {
			//As long as the GameObject has a controlsurface scriot attached 
			ControlSurface cs = (ControlSurface)go.GetComponent (typeof(ControlSurface));
			if (cs != null) {
				//Add this control surface script to our list
				componentList.Add (cs);
			}
		}
		//We need to convert our ArrayList to real c# array for easy to handle
		int index = 0;
		ControlSurface[] csarray = new ControlSurface[componentList.Count];
		foreach (ControlSurface componentFound in componentList) {
			csarray [index++] = componentFound;
		}
		
		return csarray;
	}
	
	
}
