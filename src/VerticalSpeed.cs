using UnityEngine;

/// <summary>
/// Vertical speed needle, with the rate of climb clamped to ±2000 fpm.
/// </summary>
public class VerticalSpeed : MonoBehaviour
{

	public Transform ponteiro1;

	Aircraft aviao;
	
	float speed;
	
	Vector3 rotationVertical = Vector3.zero;
	
	

	// Use this for initialization
	void Start ()
	{
		
		startRotation = transform.localEulerAngles;
		
		newRotation = startRotation;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		if(aviao)
		{			
			float vspeed = aviao.GetRateOfClimbFPM();
			
			
			//Limit to 2000 fpm
			vspeed = vspeed > 0 ? (vspeed > 2000 ? 2000 : vspeed) : (vspeed < -2000 ? -2000 : vspeed);
				
			if (isCockpit)
			{
				newRotation.x = startRotation.x;
				// ±2000 fpm turns ±90 degrees about y from the start pose, so 1000 fpm gives +45.
				newRotation.y = startRotation.y + 180 * vspeed / 4000;  //180 is 0 degrees, each side is 2000fpm up or down 
				newRotation.z = startRotation.z;
				
				transform.localEulerAngles = newRotation;
			
			}
			else
			{
				//This is the old vertical speed
				rotationVertical.z = -180 * vspeed / 2000;
				// ±2000 fpm turns ∓180 degrees about z, so 1000 fpm gives -90.
				ponteiro1.transform.localEulerAngles = rotationVertical;
			}
		}
		else
		{
			// Tries again every physics step until an Aircraft exists.
			aviao = FindObjectOfType(typeof(Aircraft)) as Aircraft;
		}
	}
	
	
	Vector3 startRotation;
	Vector3 newRotation;
	public bool isCockpit;
}
