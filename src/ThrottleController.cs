using UnityEngine;

/// <summary>
/// Sets every Engine's throttle from the slider, the number keys or the static forced values.
/// </summary>
public class ThrottleController : MonoBehaviour
{
	public static float forcedInput0to1; 
	public static float actualThrottle;
	
	public static bool updateForcedInput;
	
	public static float forcedThrottleOnFire;
	/// <summary>
	/// -1 means no engine is on fire. Otherwise it is the index of the engine that gets
	/// forcedThrottleOnFire.
	/// </summary>
	public static int indiceOnFire = -1;
	
	Engine[] engines; //Make an array of variables (list) to store all instances of this type of script
	AircraftCamera[] AircraftCameras; //Make an array of variables (list) to store all instances of this type of script
	float throttle;

	public UISprite colorBar;
	
	[HideInInspector]
	public UISlider slider;//Gets the actual slider element so we know the slider values
	[HideInInspector]
	public float input0To1;
	
	float oldThrottle = 0;
	
	bool recordingReplay = false;

	private Aircraft aircraft;
	
	public GameObject areaOneEngine;
	
	void getPlane()
	{
		
		aircraft = FindObjectOfType(typeof(Aircraft)) as Aircraft;
		if (aircraft == null)
		{
			return;
		}
		
		indiceOnFire = -1;
		engines = aircraft.GetComponentsInChildren<Engine>( ); //Returns all instances of the engine script in the current game object and children
		
		foreach(Engine eng in engines)
		{
			eng.ThrottleController.SetInputSource(InputController.InputSource.Manual);  //Have control over the engine ourselves
		}
		
		CancelInvoke("getPlane");
	
		// The slider is only set once the aircraft is found. FixedUpdate waits for engines, which
		// are set at the same time.
		slider = areaOneEngine.GetComponent<UISlider>();
		
	}
	
	void Start()
	{
		InvokeRepeating("getPlane", 0.05f, 0.05f);  //Start running getplane every 0.05 seconds
	}
	
	void FixedUpdate ()  //Occurs every frame
	{
	
		if (engines == null)
		{
			return;
		}
	
		throttle = input0To1;

		if (DevicePlatform.IsMobile())
		{
		}
		else
		{
			// Keys "1".."9" give 0.1..0.9 and "0" gives full throttle. If several keys are held,
			// the highest wins.
			for (int i = 0; i < 10; i ++)
			{
				if (Input.GetKey (i +""))
				{
					throttle = i/10.0f;
					if (i == 0)
					{
						throttle = 1;
					}
					input0To1 = throttle;
					slider.value = throttle;
				}
			}
		}
	
		// A nonzero forced value applies for one step and is then cleared, so zero cannot be
		// forced this way.
		if (forcedInput0to1 != 0)
		{
			input0To1 = forcedInput0to1;
			throttle = input0To1;
			slider.value = throttle;
			forcedInput0to1 = 0;
		}
		
		// Runs after the block above, so it reads 0 whenever that block ran. The flag stays set
		// until a slider exists.
		if (updateForcedInput)
		{
			if(slider != null)
			{
				updateForcedInput = false;
				throttle = forcedInput0to1;
				input0To1 = throttle;
				slider.value = throttle;
			}
		}
		
		// Publishes the throttle sent to the engines this step.
		actualThrottle = throttle;
		
			if (engines != null)
			{
				for (int i = 0 ; i < engines.Length ; i ++)
				{
					if (indiceOnFire == i)
					{
						// Throttle stays within 0..1 even though the input accepts -1..1.
						engines[i].ThrottleController.SetManualInputMinusOneToOne(forcedThrottleOnFire);  //Set an input value for this engine (-1 to 1)(throttle can only be 0 to 1)
					}
					else
						engines[i].ThrottleController.SetManualInputMinusOneToOne(throttle);  //Set an input value for this engine (-1 to 1)(throttle can only be 0 to 1)
				}
			}
		
		
		if (throttle != 0)
		{
			if (!recordingReplay)
			{
				recordingReplay = true;
				if (!MissionTutorial.isOnTutorial && aircraft != null)
				{
					// The flight is recorded for the replay from the first throttle on, under the name showReplayScreen reads.
					ReplayManager replay = ReplayManager.sharedInstance();
					replay.setFilename(MissionCreator.mission.aircraft + PlayerPrefs.GetInt(MainMenuController.MISSION_INDEX));
					replay.target = aircraft.transform;
					replay.setAction(ReplayManager.Action.record);
				}
			}
		}
		
	}
	
	public void onValueChange()
	{
		if (slider != null)
		{
			input0To1 = slider.value;
			// The bar's opacity goes from 0.35 at idle to 0.75 at full, so 0.5 gives 0.55.
			colorBar.alpha = Mathf.Lerp(0.35f, 0.75f, slider.value);
		}
		
		JoystickController.hitCount = 2;
	}
}
