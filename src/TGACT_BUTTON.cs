/*
 * Abstract base for touch or mouse buttons that reads the shared static TGTouchManager state each
 * frame. On BEGAN it raycasts from each enabled camera and calls onBegan when this object's
 * collider is hit. onMoving runs only after such a hit, and onEnded runs on every ENDED frame.
 */
using UnityEngine;

public abstract class TGACT_BUTTON : MonoBehaviour {
	
	RaycastHit hit;
	Ray ray;
	bool hasBegan;
	
	void Start () {
		
		// Each button's Start resets the shared state to ENDED before init.
		TGTouchManager.state = TGTouchManager.STATE_ENDED; //Should just check this once
		init();
		
	}

	void Update () {
		
		if (TGTouchManager.state == TGTouchManager.STATE_BEGAN)
		{
			foreach (Camera camera in Camera.allCameras)
			{
				if (camera.enabled)
				{
					ray = camera.ScreenPointToRay(TGTouchManager.pos);
        			if (Physics.Raycast(ray, out hit)) {
       		 			if (hit.collider.gameObject == gameObject)
						{
							hasBegan = true;
							// With several enabled cameras hitting it, onBegan can run more than
							// once in one frame.
							onBegan();
						}
				}
				}
			}
		}
		
		if (TGTouchManager.state == TGTouchManager.STATE_MOVING && hasBegan)
		{
			onMoving();
		}
		
		if (TGTouchManager.state == TGTouchManager.STATE_ENDED)
		{
			hasBegan = false;
			onEnded();
		}
	}
		
	public abstract void init();
	public abstract void onBegan();
	public abstract void onMoving();
	public abstract void onEnded();
}
