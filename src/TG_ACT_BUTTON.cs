/*
 * Abstract base for touch or mouse buttons driven by the shared static TGTouchManager state. On
 * BEGAN, a raycast from each enabled camera that hits this object's collider calls onBegan.
 * onMoving follows only such a hit, while onEnded fires on every ENDED frame even when the button
 * was not touched.
 */
using UnityEngine;

public abstract class TG_ACT_BUTTON : MonoBehaviour {
	
	RaycastHit hit;
	Ray ray;
	bool hasBegan;
	
	void Start () {
		
		// Each subclass instance's Start resets the global state to ENDED, and then init runs.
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
							// Several enabled cameras can each hit the object, so onBegan may run
							// more than once per frame.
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
