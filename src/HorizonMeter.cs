/*
 * Moves an inclinometer to follow the aircraft's attitude, refreshing at most once per 0.05
 * seconds and searching for the aircraft until one exists. In cockpit mode, roll is subtracted
 * from the starting y angle. Pitch is either added to z or, with isNotRotation, turned into a z
 * offset of the position. Otherwise, absolute rotations are set on the instrument and its parent.
 */
using UnityEngine;

public class HorizonMeter : MonoBehaviour
{
	private Aircraft aviao;
	public GameObject inclinometer;
	
	public bool isCockpit;
	public bool isNotRotation;
	public float maxDeslocY;
	

	// Use this for initialization
	void Start () 
	{
		startRotation = inclinometer.transform.localEulerAngles;
		startPosition = inclinometer.transform.localPosition;
		newRotation = startRotation;
		newPosition = startPosition;
	}
	
	private float ctrlTime;
	
	private Vector3 startRotation;
	private Vector3 startPosition;
	private Vector3 newRotation;
	private Vector3 newPosition;
	
	
	void FixedUpdate () 
	{
		ctrlTime += Time.deltaTime;
		// Throttles updates: frames are skipped until 0.05 seconds have built up, and then the
		// timer restarts from zero.
		if(ctrlTime < 0.05f)
		{
			return;
		}
		
		ctrlTime = 0;
		
		if(aviao)
		{
			if(isCockpit)
			{
				newRotation.x = startRotation.x;
				newRotation.y = startRotation.y - aviao.transform.localEulerAngles.z;
				
				if(!isNotRotation)
				{
					newRotation.z = startRotation.z + aviao.transform.localEulerAngles.x;
				}
				else
				{
					newRotation.z = startRotation.z;
					
					float x = aviao.transform.localEulerAngles.x; 
					// Maps pitch to -180..180 and then -1..1. For example, 350 becomes -10 and
					// then about -0.056, so with maxDeslocY 1 the instrument moves +0.056 in z.
					x = x > 180? x - 360: x;
					x/= 180;
					
					newPosition.z = startPosition.z + (maxDeslocY * x * -1);
					inclinometer.transform.localPosition = newPosition;
				}
				
				inclinometer.transform.localEulerAngles = newRotation;
			}
			else
			{
				inclinometer.transform.localRotation = Quaternion.Euler(270 - aviao.transform.localEulerAngles.x, 180, 0);
				inclinometer.transform.parent.transform.localRotation = Quaternion.Euler(0, 0, -aviao.transform.localEulerAngles.z);
			}
		}
		else
		{
			aviao = FindObjectOfType<Aircraft>();
		}
	}
}
