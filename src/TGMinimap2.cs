/*
 * Every 0.25 s, MapUpdate scrolls the minimap material's texture offset to follow the aircraft,
 * turns the player pin and places the pause-screen pin. The first time the GPS list holds at least
 * two points, RenderGPSLine copies the base texture and draws the route on the copy. The copy then
 * goes on both the map material and the pause UI texture. World positions become 0..1 fractions
 * measured from the terrain centre at the origin.
 */
using UnityEngine;
using MimeVio.BitmapDrawing;
using System;


public class TGMinimap2 : MonoBehaviour {
	
	public Transform playerPin;
	
	public Material map;
	
	public GameObject mapObject;
	
	float max = 1.0f;
	
	public Camera miniMapCamera;
	float tiling = 1.0f;
	
	Vector2 terrainSize;
	Vector2 terrainStartPosition;
	Aircraft aircraft;
	Vector2 minimapPosition;
	Vector3 playerRotation = Vector3.zero;
	
	public Texture2D texture2d;
	public Texture2D renderedGPSTexture;
	
	float min;
	
	bool hasApproaching;
	
	public UITexture pauseMinimapTexture;
	
	Vector2 w2mReturn;
	
	public GameObject heroPause;
	
	// Use this for initialization
	void Start () {
		// x divides world x and y divides world z when positions are turned into fractions.
		terrainSize = new Vector2(60004.04f,59996.16f);
		
		InvokeRepeating("MapUpdate", 0.25f, 0.25f);
		
		miniMapCamera.transform.position = miniMapCamera.ScreenToWorldPoint(new Vector3(0,0,-0.5f));
	}

	void RenderGPSLine()
	{
		// A fresh texture is built on each call, so the texture2d source keeps no drawn lines.
		renderedGPSTexture = new Texture2D(texture2d.width, texture2d.height, TextureFormat.RGB565, true);
		renderedGPSTexture.wrapMode = TextureWrapMode.Clamp;
		
		renderedGPSTexture.SetPixels32(texture2d.GetPixels32());

		Vector3 pointA;
		Vector3 pointB;
		Vector2 posA;
		Vector2 posB;

		Vector2 pixelA = new Vector2(0f, 0f);
		Vector2 pixelB = new Vector2(0f, 0f);


			for (int i = 1; i < NewApproachingVector.lstGPSPoints.Count; i++)
			{
				pointA = (Vector3)NewApproachingVector.lstGPSPoints[i-1];
				pointB = (Vector3)NewApproachingVector.lstGPSPoints[i];

				posA = WorldToMinimap(pointA);
				posB = WorldToMinimap(pointB);

				pixelA.x = posA.x *texture2d.width;
				// Y is flipped because the drawing helpers count y from the top: a height of 512
				// with posA.y 0.25 gives 384.
				pixelA.y = texture2d.height - (posA.y * texture2d.height);
				pixelB.x = posB.x * texture2d.width;
				pixelB.y = texture2d.height - (posB.y * texture2d.height);

				renderedGPSTexture.DrawLine(pixelA, pixelB, Color.yellow);

				//Draw last point different
				if (i == (NewApproachingVector.lstGPSPoints.Count - 1))
				{
					// A filled orange circle of radius 12 marks the final GPS point.
					renderedGPSTexture.DrawFilledCircle((int)pixelB.x, (int)pixelB.y, 12, new Color(1f, 0.5f, 0));
				}
			}
		


		renderedGPSTexture.Apply();
		
		map.mainTexture	= renderedGPSTexture;
		
		pauseMinimapTexture.mainTexture	= renderedGPSTexture;  //You should now know where to go
		
		GC.Collect();  //Get rid of old textures
	}
	
	Vector2 WorldToMinimap(Vector3 worldPosition)
	{
		// World x 0 maps to 0.5 and world x of half the terrain width maps to 1.
		w2mReturn.x = (worldPosition.x / terrainSize.x + 0.5f);  //Get relative to terrain + 1/2 terrain size
		w2mReturn.y = (worldPosition.z / terrainSize.y + 0.5f);
		return w2mReturn;
		
	}
	
	void MapUpdate()
	{
		if (aircraft == null)
		{
			aircraft = FindObjectOfType(typeof(Aircraft)) as Aircraft;
		}
		else
		{
			
			tiling = map.mainTextureScale.x;
			
			// With a tiling of 0.2, the offset runs from -0.1 to 0.9, so an aircraft at the
			// terrain centre (0.5) gives 0.4. That shows 0.4..0.6 and keeps the aircraft centred.
			min = (-tiling)/2.0f;
			max = 1.0f-tiling/2.0f;
			
			//From min to max define the position
			minimapPosition.x = Mathf.Lerp(min, max, aircraft.transform.position.x/terrainSize.x + 0.5f);
			minimapPosition.y = Mathf.Lerp(min, max, aircraft.transform.position.z/terrainSize.y + 0.5f);
			
			map.mainTextureOffset = minimapPosition;
		
			// The pin angle is 180 minus the yaw: a yaw of 90 gives 90.
			playerRotation.z = -aircraft.transform.rotation.eulerAngles.y + 180;
			
			playerPin.transform.eulerAngles = playerRotation;

			minimapPosition.x *= 350;
			minimapPosition.y *= 350;
			
			Vector2 relativePosition = new Vector3(aircraft.transform.position.x/terrainSize.x, aircraft.transform.position.z/terrainSize.y);
			
			// relativePosition lies in -0.5..0.5, so the pause map pin moves within ±350 local units.
			heroPause.transform.localPosition = relativePosition * 700;
			heroPause.transform.eulerAngles = playerRotation;

			// hasApproaching limits rendering to a single pass, so later changes to the GPS list
			// are not redrawn.
			if (!hasApproaching && NewApproachingVector.lstGPSPoints != null && NewApproachingVector.lstGPSPoints.Count > 1)
			{
				hasApproaching = true;
				RenderGPSLine();
			}
		}
	}
}
