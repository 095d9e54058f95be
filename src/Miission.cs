/*
 * A MonoBehaviour whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class Miission : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update () 
	{

	}
}
