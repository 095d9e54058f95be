/*
 * Each frame, stretches the GUI texture's pixel inset to the camera's full pixel size.
 */
using UnityEngine;

public class MinimapEdge : MonoBehaviour 
{
	public GUITexture guiTexture;
	public Camera currentCamera;
	
	void Update ()
	{
		guiTexture.pixelInset = new Rect(0, 0, currentCamera.pixelWidth, currentCamera.pixelHeight);
	}
}
