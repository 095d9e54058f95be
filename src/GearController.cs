/*
 * Drives the landing-gear button. A click or the G key sets GearControl's static changeState
 * request. Each frame, once no animation runs, the button sprite follows GearControl.gearDown. The
 * aircraft is looked up every frame until found; if its name contains AircraftInfo.C172, this
 * controller and its button are deactivated.
 */
using UnityEngine;

public class GearController : MonoBehaviour 
{
	int ctdRepeating;
	public UIButton buttonLandingGear;

	private Aircraft aircraft;
		
	[HideInInspector]
	public float input0To1;
	
	private UISprite spriteLandingGear;

    private float maxValue = 0.85f;
	
	void Start()
	{
		spriteLandingGear = buttonLandingGear.gameObject.GetComponent<UISprite>();
		input0To1 = maxValue;
	}
	
	void Update()
	{
        if (Input.GetKeyDown("g"))
        {
            clicked();
        }

		if(aircraft == null)
		{
			aircraft = FindObjectOfType<Aircraft>();
			if(aircraft != null && aircraft.name.IndexOf(AircraftInfo.C172) >= 0)
			{
				gameObject.SetActive(false);
				buttonLandingGear.gameObject.SetActive(false);
			}
		}

		// While the gear is animating neither branch runs, so the sprite keeps its last state
		// until the gear settles.
		if(!GearControl.animating && GearControl.gearDown)
		{
			if(spriteLandingGear.spriteName != "Button-Gear-ON")
				spriteLandingGear.spriteName = "Button-Gear-ON";
		}
		else if(!GearControl.animating && !GearControl.gearDown)
		{
			if(spriteLandingGear.spriteName != "Button-Gear-OFF")
				spriteLandingGear.spriteName = "Button-Gear-OFF";
		}
	}
	
	public void clicked()
	{
		GearControl.changeState = true;

		JoystickController.hitCount = 2;
	}
}
