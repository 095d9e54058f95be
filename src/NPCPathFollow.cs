using UnityEngine;

/// <summary>
/// Moves its object along the WayPoints of npcPath, from startPoint, at speed units per second,
/// facing the next waypoint (turning at rotationSpeed when smooth). A waypoint counts as reached
/// within wayPointArrivedDistance. After the last one it sends eventTargetFuncstion to
/// eventTarget with this object as argument and stops.
/// </summary>
public class NPCPathFollow : MonoBehaviour {
	public enum PathType {
		oneWay
	}

	public PathType pathType = PathType.oneWay;
	public NPCPath npcPath;
	public int startPoint;
	public float speed = 10;
	public bool smooth = true;
	public float rotationSpeed = 2;
	public float wayPointArrivedDistance = 6;
	public GameObject eventTarget;
	public string eventTargetFuncstion;

	private int currentPoint;
	private bool following;

	public void StartPath () {
		currentPoint = startPoint;
		following = true;
	}

	void Update () {
		if(!following)
			return;

		if(currentPoint >= npcPath.arrayOfWayPoint.Count) {
			following = false;
			if(eventTarget != null)
				eventTarget.SendMessage(eventTargetFuncstion, gameObject);
			return;
		}

		Vector3 target = ((WayPoint)npcPath.arrayOfWayPoint[currentPoint]).transform.position;
		Vector3 toTarget = target - transform.position;
		if(toTarget.magnitude <= wayPointArrivedDistance) {
			currentPoint++;
			return;
		}

		Quaternion look = Quaternion.LookRotation(toTarget);
		transform.rotation = smooth ? Quaternion.Slerp(transform.rotation, look, rotationSpeed * Time.deltaTime) : look;
		transform.position = transform.position + toTarget.normalized * (speed * Time.deltaTime);
	}
}
