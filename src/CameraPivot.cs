/*
 * Describes one camera shot and drives it. Activate attaches the camera to a pivot, turns on
 * whichever of RotateGameObject, SmoothLookAt or LinearMove the animation type needs, and places
 * the pivot. Update then adds up elapsed seconds until time is reached. At that point
 * AnimationFinished undoes the setup and sends eventTargetFunction to eventTarget, with parent as
 * the argument. A hidden activation only runs the clock, and SwitchViewOn applies the camera setup
 * later.
 */
using UnityEngine;

[System.Serializable]
public class CameraPivot
{
	public bool show = true;

	/// <summary>
	/// The rotate types spin pivotRotateGameObject. Every type except fix, rotate and linear_move
	/// enables SmoothLookAt. The linear_move types enable LinearMove.
	/// </summary>
	public enum AnimationType {
		rotate_look_at,
		look_at,
		look_at_no_parent,
		linear_move,
		linear_move_look_at,
		rotate,
		fix
	};

	/// <summary>
	/// This is passed back in the finish message; Sequence sets it to itself before calling
	/// Activate.
	/// </summary>
	[HideInInspector]
	public object parent;

	//--------------------------- Basic actions
	public string pivotName;
	
	public AnimationType animationType = AnimationType.rotate_look_at;
	
	/// <summary>
	/// Activate sets this, and Sequence skips played pivots whose repeateThisPoint is false.
	/// </summary>
	[HideInInspector]
	public bool played = false;
	
	public bool repeateThisPoint = true;

	//----------------------------------------------------
	public RotateGameObject pivotRotateGameObject;
	
	/// <summary>
	/// For the rotate types, activation replaces this with the first child of
	/// pivotRotateGameObject.
	/// </summary>
	public Transform pivot;
	/// <summary>
	/// A zero vector means the pivot's local position or rotation is left untouched, both when
	/// applying and when resetting.
	/// </summary>
	public Vector3 pivotPosition = Vector3.zero;
	public Vector3 pivotRotation = Vector3.zero;

	//------------------- Actions
	public Transform targetLookAt;
	
	public GameObject eventTarget;
	/// <summary>
	/// Name of the method sent with SendMessage when the clock runs out.
	/// </summary>
	public string eventTargetFunction = "OnAnimationFinish";

	/// <summary>
	/// Speeds along the camera's own right, up and forward directions, copied into LinearMove.
	/// </summary>
	public Vector3 linearSpeed;
	public Vector3 axisRotationSpeed;
	
	/// <summary>
	/// Duration in seconds, compared against the running sum of Time.deltaTime.
	/// </summary>
	public float time;
	float pastTime;
	Camera cameraToAnimate;
	public float fieldOfView=60;

	/// <summary>
	/// True while the shot is running without touching the camera.
	/// </summary>
	bool hiddingView;
	
	/// <summary>
	/// Undoes what Activate or SwitchViewOn enabled, using the same type groups, so the camera
	/// components stop before another pivot takes over.
	/// </summary>
	void ResetCamera()
	{
		// In case we are rotating around thie pivot
		if(animationType == AnimationType.rotate_look_at || animationType == AnimationType.rotate)
		{
			pivotRotateGameObject.enabled = false;
			pivotRotateGameObject.transform.localRotation = Quaternion.identity;
		}
		
		if(cameraToAnimate != null)
		{
			if(animationType != AnimationType.fix && animationType != AnimationType.rotate && animationType != AnimationType.linear_move)
			{
					// In look lookat at
						SmoothLookAt smoothLookAt=cameraToAnimate.gameObject.GetComponent<SmoothLookAt>();
						smoothLookAt.enabled = false;
			}
		}

		if(cameraToAnimate != null)
		{
			if(animationType == AnimationType.linear_move || animationType == AnimationType.linear_move_look_at)
			{
				LinearMove linearMove=cameraToAnimate.GetComponent<LinearMove>();
				linearMove.enabled = false;
			}
		}


		if(pivot != null && pivotPosition != Vector3.zero)
		{
			pivot.localPosition = Vector3.zero;
		}
		
		if(pivot != null && pivotRotation != Vector3.zero )
		{
			pivot.localEulerAngles = Vector3.zero;
		}
	}
	
	void AnimationFinished()
	{
		// A hidden shot never configured the camera, so there is nothing to undo.
		if(!hiddingView)
			ResetCamera();
		
		// Callback from happen event
		eventTarget.SendMessage(eventTargetFunction,parent);
	}
	
	void AnimationClock()
	{
		pastTime += Time.deltaTime;
		// Once reached, this stays true on later ticks until Activate sets pastTime back to zero.
		if(pastTime >= time)
			AnimationFinished();
	}
	
	public void ResetPivot()
	{
		ResetCamera();
		// int.MaxValue, stored as a float, exceeds any practical time, so the next clock tick
		// treats the shot as finished.
		pastTime = int.MaxValue;
	}

	/// <summary>
	/// Repeats Activate's camera setup for a shot started hidden, but without offset scaling,
	/// without the parent adjustment and without restarting the clock. It always returns true.
	/// </summary>
	public bool SwitchViewOn()
	{
		hiddingView = false;

		cameraToAnimate.fieldOfView = fieldOfView;
		
		if(animationType == AnimationType.rotate_look_at || animationType == AnimationType.rotate)
		{
			pivotRotateGameObject.axisSpeed = axisRotationSpeed;
			pivotRotateGameObject.enabled = true;
		}
		
		if(animationType != AnimationType.rotate_look_at && animationType != AnimationType.rotate)
		{
			cameraToAnimate.transform.parent = pivot;
		}
		else
		{
			// The rotate types mount the camera on the rotator's first child so it orbits with it.
			pivot = pivotRotateGameObject.transform.GetChild(0);
			cameraToAnimate.transform.parent = pivot;
		}
		
		cameraToAnimate.transform.localPosition = Vector3.zero;
		cameraToAnimate.transform.localRotation = Quaternion.identity;
		// In case target lookat
		if(animationType != AnimationType.fix && animationType != AnimationType.rotate && animationType != AnimationType.linear_move)
		{
			// In look lookat at
			SmoothLookAt smoothLookAt=cameraToAnimate.gameObject.GetComponent<SmoothLookAt>();
			smoothLookAt.target = targetLookAt;
			smoothLookAt.enabled = true;
		}
		
		if(animationType == AnimationType.linear_move || animationType == AnimationType.linear_move_look_at)
		{
			LinearMove linearMove=cameraToAnimate.GetComponent<LinearMove>();
			linearMove.linearSpeed = linearSpeed;
			linearMove.enabled = true;
		}

		if(animationType == AnimationType.look_at_no_parent)
		{
			// Because the local transform was zeroed first, unparenting leaves the camera at the
			// pivot's current world position.
			cameraToAnimate.transform.parent = null;
		}
		
		
		if(pivotPosition != Vector3.zero)
		{
			pivot.localPosition = pivotPosition;
		}
		
		if(pivotRotation != Vector3.zero )
		{
			pivot.localEulerAngles = pivotRotation;
		}

		return true;
	}
	
	/// <summary>
	/// offset scales pivotPosition: for example, (0, 2, -10) with offset 1.5 puts the pivot at (0,
	/// 3, -15).
	/// </summary>
	public void Activate(Camera cameraToAnimate,float offset, bool hideThisView)
	{
		this.cameraToAnimate = cameraToAnimate;
		hiddingView = hideThisView;
		// Marks the pivot as used and restarts the clock, even when the shot is hidden.
		played = true;
		pastTime = 0.0f;

		if(!hideThisView )
		{
			cameraToAnimate.fieldOfView = fieldOfView;

			if(animationType == AnimationType.rotate_look_at || animationType == AnimationType.rotate)
			{
				pivotRotateGameObject.axisSpeed = axisRotationSpeed;
				pivotRotateGameObject.enabled = true;
			}

			if(animationType != AnimationType.rotate_look_at && animationType != AnimationType.rotate)
			{
				// Centres the pivot's parent horizontally by zeroing x and z while keeping y.
				Vector3 currentPosition = pivot.parent.localPosition;
				currentPosition.x = 0;
				currentPosition.z = 0;
				pivot.parent.localPosition = currentPosition;
				cameraToAnimate.transform.parent = pivot;
			}
			else
			{
				pivot = pivotRotateGameObject.transform.GetChild(0);
				cameraToAnimate.transform.parent = pivot;
			}


			cameraToAnimate.transform.localPosition = Vector3.zero;
			cameraToAnimate.transform.localRotation = Quaternion.identity;

			// In case target lookat
			if(animationType != AnimationType.fix && animationType != AnimationType.rotate && animationType != AnimationType.linear_move)
			{
				// In look lookat at
				SmoothLookAt smoothLookAt=cameraToAnimate.gameObject.GetComponent<SmoothLookAt>();
				smoothLookAt.target = targetLookAt;
				smoothLookAt.enabled = true;
			}

			if(animationType == AnimationType.linear_move || animationType == AnimationType.linear_move_look_at)
			{
				LinearMove linearMove=cameraToAnimate.GetComponent<LinearMove>();
				linearMove.linearSpeed = linearSpeed;
				linearMove.enabled = true;
			}
			
			if(animationType == AnimationType.look_at_no_parent)
			{
				cameraToAnimate.transform.parent = null;
			}
			
			
			if(pivotPosition != Vector3.zero)
			{
				pivot.localPosition = pivotPosition*offset;
			}
			
			if(pivotRotation != Vector3.zero )
			{
				pivot.localEulerAngles = pivotRotation;
			}
		}
		
	}
	
	public void Update()
	{
		AnimationClock();
	}
	
}
