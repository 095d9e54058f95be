/*
 * Cancels the parent's x/y scale: a parent x of 2 with size 10 gives a local x of 0.05.
 */
using UnityEngine;

public class TGKeepScale : MonoBehaviour {

	public float size = 10;
	
	public void updateScale()
	{
		transform.localScale = new Vector3(1/transform.parent.localScale.x/size, 1/transform.parent.localScale.y/size, transform.localScale.z);
	}
}
