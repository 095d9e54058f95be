using UnityEngine;

/// <summary>
/// Has no behaviour yet; the empty Start and Update still cost a call per frame.
/// </summary>
public class NPCPathController : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
