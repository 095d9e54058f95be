/*
 * Reacts to the aircraft's roll, clamped to ±45 degrees, once the aircraft is found one second
 * after start. Each FixedUpdate, the model turns by half the roll about y, and the pointer slides
 * sideways in proportion to it.
 */
using UnityEngine;

public class TurnScript : MonoBehaviour 
{
	private Aircraft aviao;
	
	public GameObject aircraft;
	public GameObject pointer;
	
	private Vector3 startRotation;
	private Vector3 newRotation;
	
	private Vector3 startPosition;
	private Vector3 newPosition;
	
	public float maxMovementPointer;
	
	
	// Use this for initialization
	void Start () 
	{
		startRotation = aircraft.transform.localEulerAngles;
		newRotation = startRotation;

		startPosition = pointer.transform.localPosition;
		newPosition = startPosition;
		
		Invoke("Init", 1f);
	}
	
	private void Init()
	{
		if(aviao == null)
		{
			// Looked up only once; if no aircraft exists at that moment, the display stays still.
			aviao = FindObjectOfType<Aircraft>();
		}
	}
	
	void FixedUpdate () 
	{
		if(aviao)
		{
			float z = aviao.transform.localEulerAngles.z;
			// Roll 330 becomes -30, inside the clamp. The model turns +15 about y, and prop is
			// about -0.67, so the pointer moves by -0.67×maxMovementPointer.
			z = z > 180? z - 360: z;
    		z = z > 45? 45: z < -45? -45: z;
			
			newRotation.x = startRotation.x;
			newRotation.y = startRotation.y - (z/2);
			newRotation.z = startRotation.z;
			
			aircraft.transform.localEulerAngles = newRotation;
			
			float prop = z/45;
			float movimentoX = prop * maxMovementPointer;
			newPosition.x = startPosition.x + movimentoX;
			newPosition.y = startPosition.y;
			newPosition.z = startPosition.z;

			pointer.transform.localPosition = newPosition;
		}
	}
}
