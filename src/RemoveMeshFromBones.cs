using UnityEngine;

public class RemoveMeshFromBones : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MeshRenderer[] meshs = gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer mesh in meshs){
			//locate bone00
			if(mesh.name.ToLower().IndexOf("bone")>=0){
				mesh.enabled = false;
			}
		}
	}
	
}
