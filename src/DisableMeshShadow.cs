/*
 * Walks its own transform tree at start and sets shadow casting and receiving on each mesh or
 * skinned mesh renderer from the two flags.
 */
using UnityEngine;

public class DisableMeshShadow : MonoBehaviour {

	public bool disableCastShadow = false;
	public bool disableReceiveShadows = false;
	void Start () 
	{
		DisableShadows(transform);
	}

	void DisableShadows(Transform currentTransform)
	{
		MeshRenderer meshRenderer = currentTransform.GetComponent<MeshRenderer>();
		SkinnedMeshRenderer skinnedMeshRenderer = currentTransform.GetComponent<SkinnedMeshRenderer>();
		// A transform that has both renderer kinds only has its MeshRenderer changed.
		if( meshRenderer != null)
		{
			meshRenderer.castShadows = !disableCastShadow;
			meshRenderer.receiveShadows = !disableReceiveShadows;
		}
		else if( skinnedMeshRenderer != null)
		{
			skinnedMeshRenderer.castShadows = !disableCastShadow;
			skinnedMeshRenderer.receiveShadows = !disableReceiveShadows;
		}

		// The recursion reaches every descendant, depth first.
		foreach(Transform child in currentTransform)
		{
			DisableShadows(child);
		}
	}
}
