/*
 * A component whose Start and Update methods are empty.
 */
using UnityEngine;

public class TesterController : MonoBehaviour {

    public TesterController() {}

	void Start () {		
		
	}

	void Update () {


	}


    
}
