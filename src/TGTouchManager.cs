using UnityEngine;

/// <summary>
/// Static touch state shared by all buttons. Only the first touch is read.
/// </summary>
public class TGTouchManager : MonoBehaviour {
	
	public static int STATE_BEGAN = 1;
	public static int STATE_MOVING = 2;
	public static int STATE_ENDED = 3;
	
	public static int state = STATE_ENDED;
	public static float posX;
	public static float posY;
	public static Vector3 pos;
	public static Vector3 posDelta;
	
	bool mouseMoving;
	
	void Start () {
		
		pos = new Vector3(0,0,0);
		state = STATE_ENDED;
	
	}

	void Update () {
		
		//Android touch devices
		if (Application.platform == RuntimePlatform.Android && Input.touches.Length > 0 )
		{
			//Look at touches
			Touch touch = Input.touches[0];
			
			//Just Began
			if (touch.phase == TouchPhase.Began)
			{
				// BEGAN lasts one frame: a touch held still then reports MOVING, as a held mouse does.
				state = STATE_BEGAN;
			}
			
			//Just Moved or held
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				state = STATE_MOVING;
			}
			
			//Just Finished
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				state = STATE_ENDED;
			}
			
			posX = touch.position.x;
			posY = touch.position.y;
			pos.x = touch.position.x;
			pos.y = touch.position.y;
			pos.z = 0.0f;
		}
		else //PC
		{
			
			// BEGAN lasts one frame. While the button is held, later frames report MOVING.
			if (Input.GetMouseButtonDown(0))
			{
				state = STATE_BEGAN;
				mouseMoving = true;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				state = STATE_ENDED;
				mouseMoving = false;
			}
			else if (mouseMoving)
			{
				state = STATE_MOVING;
			}
			
			// Here posX and posY are mouse movement deltas, while on Android they are screen
			// coordinates.
			posX = Input.GetAxis("Mouse X");
			posY = Input.GetAxis("Mouse Y");
			
			pos = Input.mousePosition;
		}
	}

}
