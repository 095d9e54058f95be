using UnityEngine;

public class SkipToEndMission : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Moves the aircraft to a fixed world point and keeps its rotation and velocity. Needs an
	/// Aircraft in the scene.
	/// </summary>
	public void warp(){
		Aircraft aircraft = FindObjectOfType(typeof(Aircraft)) as Aircraft;
		aircraft.transform.position = new Vector3(-1599.061f, 227.0f, -10061.241f);
	}
}
