/*
 * Zoom button that changes the terrain scale by increment on each press. It keeps the x:y ratio
 * through multiplier and then refreshes the waypoint scale.
 */
using UnityEngine;

public class TGZoomButtons : TG_ACT_BUTTON {

	public GameObject terrain;
	public float increment = 0;
	
	public TGKeepScale waypoint;
	
	float multiplier;
	
	public override void init()
	{
		multiplier = terrain.transform.localScale.x / terrain.transform.localScale.y;
		
		// One zoom step is applied as soon as the button starts.
		onBegan();
	}

	public override void onBegan ()
	{
		// x never drops to 1 or below, nor grows to 6 or above.
		if (terrain.transform.localScale.x + increment <= 1.0f && increment < 0)
			return;
		
		if (terrain.transform.localScale.x + increment >= 6.0f && increment > 0)
			return;
		
		// Dividing the y step by multiplier keeps the ratio: x 2, y 1 and increment 0.5 give x
		// 2.5, y 1.25.
		terrain.transform.localScale = new Vector3(terrain.transform.localScale.x + increment, terrain.transform.localScale.y + (increment / multiplier), terrain.transform.localScale.z);
		waypoint.updateScale();
	}

	public override void onMoving ()
	{
	}

	public override void onEnded ()
	{
	}
}
