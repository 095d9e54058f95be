/*
 * Holds a click target, method name and tag for a clickable object; a non-blank targetName
 * replaces the target by lookup at start.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public GameObject target;
	public string targetName;
	public string targetFunction;
	public string customTag;

	// Use this for initialization
	void Start () {
		if (targetName != null && targetName.Trim ().Length > 0) {
			target = GameObject.Find (targetName);		
		}

	}
}
