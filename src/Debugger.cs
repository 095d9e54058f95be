/*
 * Holds only an empty private Update; since it is not a MonoBehaviour, it gets no engine
 * callbacks.
 */
using UnityEngine;

public class Debugger {

	void Update () 
	{
	}
}
