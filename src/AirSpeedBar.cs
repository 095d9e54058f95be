/*
 * Attaches a behaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class AirSpeedBar : MonoBehaviour{
	void Start () {
			
	}
	
	void Update () {
	}
}
