/*
 * Drives the door button for SpaceOpenDoor. A click or the H key sets its static changeState
 * request. Once no animation runs, the sprite follows doorDown. The controller stays active only
 * if the first aircraft found has AircraftInfo.SPACEBUS in its name. Each click also starts move,
 * which counts maxRepeating ticks spread over the animation time and then cancels itself.
 */
using UnityEngine;

public class OpenDoorController : MonoBehaviour 
{
	public UIButton buttonOpenDoor;
	
	int ctdRepeating;
    int maxRepeating = 100;
	
	private Aircraft aircraft;

	private UISprite spriteOpenDoor;
	
	void Start()
	{
		spriteOpenDoor = buttonOpenDoor.gameObject.GetComponent<UISprite>();
	}
	
	void LateUpdate()
	{
        if (Input.GetKeyDown("h"))
        {
            clicked();
        }

		if(aircraft == null)
		{
			aircraft = FindObjectOfType<Aircraft>();

            if (aircraft != null)
            {
                if (aircraft.name.IndexOf(AircraftInfo.SPACEBUS) >= 0)
                {
                    gameObject.SetActive(true);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
		}

		// A lowered door shows the OFF sprite and a raised one the ON sprite. While animating, the
		// sprite is left unchanged.
		if(!SpaceOpenDoor.animating && SpaceOpenDoor.doorDown)
		{
			if(spriteOpenDoor.spriteName != "Button-Open-OFF")
				spriteOpenDoor.spriteName = "Button-Open-OFF";
		}
		else if(!SpaceOpenDoor.animating && !SpaceOpenDoor.doorDown)
		{
			if(spriteOpenDoor.spriteName != "Button-Open-ON")
				spriteOpenDoor.spriteName = "Button-Open-ON";
		}
	}

	void move()
	{
		ctdRepeating++;

        if (ctdRepeating >= maxRepeating)
        {
            ctdRepeating = 0;
            CancelInvoke("move");
        }
	}

	public void clicked()
	{
		SpaceOpenDoor.changeState = true;

        float animTime = Mathf.Abs(SpaceOpenDoor.animationTime);
        // Spreads 100 ticks over the animation: an animationTime of 2 gives one tick every 0.02
        // seconds. Abs keeps the interval positive when animationTime is negative.
        InvokeRepeating("move", animTime / maxRepeating, animTime / maxRepeating);

		JoystickController.hitCount = 2;
	}
}
