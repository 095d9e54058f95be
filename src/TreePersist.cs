/*
 * A serializable x/z ground position that BinaryFormatter can store.
 */
using UnityEngine;

[System.Serializable]
public class TreePersist {
	public float x;
	public float z;
	
	
	// Point 
	public TreePersist (float x_, float z_)
	{
		x = x_;
		z = z_;
	}
}
