/*
 * Holds an ordered list of camera pivots and plays them one after another on a given camera.
 * RunNextAnimationWithCamera picks the next eligible pivot, notifies eventChangeCameraTarget and
 * activates the pivot. Update forwards ticks to the active pivot. The add, delete and move methods
 * edit the order used for playback.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Sequence 
{
	// Secuences for camera animation
	public string sequenceName;
	public string prefabName;
	public List<CameraPivot> listOfCameraPivots = new List<CameraPivot>();
	public bool show = true;
	
	public bool sequenceStarted;
	public bool sequenceFinished;
	public int animationIndex = 0;
	public bool running;
	public GameObject root;

	public GameObject eventChangeCameraTarget;
	public string eventChangeCameraTargetFunction;

	public bool hideFromView = false;
	
	CameraPivot cameraPivot;
	
	/// <summary>
	/// Walks forward from animationIndex, wrapping to 0, and skips played pivots unless they
	/// repeat. After two wraps it returns null, and an empty list makes the indexer throw. For
	/// example, with three played, non-repeating pivots, it wraps at 3 and again at 6, then returns
	/// null.
	/// </summary>
	CameraPivot GetCameraPoints()
	{
		CameraPivot point = null;
		int runs = 0;
		do
		{
			point = listOfCameraPivots[animationIndex];
			animationIndex++;
			if(animationIndex == listOfCameraPivots.Count)
			{
				animationIndex = 0;
				runs++;
			}
		}while(!point.repeateThisPoint && point.played && runs < 2);
		
		if(runs == 2)
		{
			return null;
		}

		return point;
	}
	
		
	// Add additional camera point in case we need
	public void AddCameraPivot()
	{
		CameraPivot cameraPivot = new CameraPivot();
		listOfCameraPivots.Add(cameraPivot);
	}
	
	// Delete camera point in case we need
	public void DeleteCameraPivot(CameraPivot cameraPivot)
	{
		listOfCameraPivots.Remove(cameraPivot);	
	}

	public void MoveUp(CameraPivot cameraPivot)
	{
		int index = listOfCameraPivots.IndexOf(cameraPivot);
		if(index > 0)
		{
			CameraPivot prev = listOfCameraPivots[index-1];
			listOfCameraPivots[index-1] = cameraPivot;
			listOfCameraPivots[index] = prev;
		}
	}

	public void MoveDown(CameraPivot cameraPivot)
	{
		int index = listOfCameraPivots.IndexOf(cameraPivot);
		if(index < listOfCameraPivots.Count-1)
		{
			CameraPivot next = listOfCameraPivots[index+1];
			listOfCameraPivots[index+1] = cameraPivot;
			listOfCameraPivots[index] = next;
		}
	}

	/// <summary>
	/// Reveals a sequence that was started hidden; returns false if no pivot has been activated
	/// yet.
	/// </summary>
	public bool SwitchViewOn(Camera cameraToAnimate)
	{
		hideFromView = false;
		if(cameraPivot != null)
		{
			eventChangeCameraTarget.SendMessage(eventChangeCameraTargetFunction);
			return cameraPivot.SwitchViewOn();
		}
		return false;
	}
	
	public void RunNextAnimationWithCamera (Camera cameraToAnimate,float cameraOffset)
	{
		cameraPivot = GetCameraPoints();

		if(cameraPivot != null)
		{
			// Lets the pivot pass this sequence back in its finish message.
			cameraPivot.parent = this;

			eventChangeCameraTarget.SendMessage(eventChangeCameraTargetFunction);

			Debug.Log("Sequence: "+sequenceName+" - Camera Point: "+cameraPivot.pivotName);
			cameraPivot.Activate(cameraToAnimate,cameraOffset, hideFromView);
		}
	}
		
	/// <summary>
	/// Only the current pivot's clock advances.
	/// </summary>
	public void Update()
	{
		if(cameraPivot != null)
			cameraPivot.Update();
	}
	
}
