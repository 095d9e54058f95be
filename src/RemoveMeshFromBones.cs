/*
 * At start, hides every mesh renderer on this object or its children whose name contains "bone" in
 * any letter case.
 */
using UnityEngine;

public class RemoveMeshFromBones : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MeshRenderer[] renderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer meshRenderer in renderers){
			//locate bone00
			if(meshRenderer.name.ToLower().IndexOf("bone")>=0){
				meshRenderer.enabled = false;
			}
		}
	}
	
}
