using UnityEngine;

/// <summary>
/// Dents the car's meshes where a collision touched them: vertices within damageRadius of a
/// contact point are pushed towards the mesh centre, up to maxDent at the contact.
/// </summary>
public class CarDamage : MonoBehaviour {
	public float damageRadius = 1;
	public float maxDent = 0.3f;

	public void colidir (Collision collision) {
		foreach(MeshFilter meshFilter in GetComponentsInChildren<MeshFilter>()) {
			Transform t = meshFilter.transform;
			Vector3[] vertices = meshFilter.mesh.vertices;
			foreach(ContactPoint contact in collision.contacts) {
				Vector3 local = t.worldToLocalMatrix.MultiplyVector(contact.point - t.position);
				for(int i = 0; i < vertices.Length; i++) {
					float distance = Vector3.Distance(vertices[i], local);
					if(distance < damageRadius)
						vertices[i] = vertices[i] - local.normalized * (maxDent * (1 - distance / damageRadius));
				}
			}
			meshFilter.mesh.vertices = vertices;
			meshFilter.mesh.RecalculateNormals();
		}
	}
}
