/*
 * Holds one replay frame (position, Euler angles, airspeed and gear value) as plain fields that
 * ReplayManager writes and reads one by one; getPosition and getEulerAngles rebuild the vectors.
 */
using System;
using UnityEngine;

[Serializable()]
public class Sample
{
	public float x;
	public float y;
	public float z;
	public float eulerX;
	public float eulerY;
	public float eulerZ;
	public float speed;
	public int landingGear;
	
	public Sample(Vector3 position, Vector3 eulerAngles, float speed, int landingGear)
	{
		this.x = position.x;
		this.y = position.y;
		this.z = position.z;
		this.speed = speed;
		this.landingGear = landingGear;
		this.eulerX = eulerAngles.x;
		this.eulerY = eulerAngles.y;
		this.eulerZ = eulerAngles.z;
	}
	
	public Vector3 getPosition(){
		return new Vector3 (x, y, z);
	}
	public Vector3 getEulerAngles(){
		return new Vector3 (eulerX, eulerY, eulerZ);
	}
}
