/*
 * Serializable record of one building's angle, position and three scale values, as read from and
 * saved to the tile files.
 */
using UnityEngine;

[System.Serializable]
public class BuildingPersist {
	public float angle;
	public float x;
	public float y;
	public float z;
	public float scaleX;
	public float scaleY;
	public float scaleZ;
	
	
	public  BuildingPersist(float angle_,float x_,float y_,float z_,float scaleX_, float scaleY_,float scaleZ_)
	{
		angle=angle_;
		x=x_;
		y=y_;
		z=z_;
		scaleX=scaleX_;
		scaleY=scaleY_;
		scaleZ=scaleZ_;
	}
}
