// Stand-in for the Unity engine (UnityEngine): Transform, position/rotation/scale in a parent-child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component, IEnumerable {
	Vector3 localPos;
	Quaternion localRot = Quaternion.identity;
	Vector3 localScl = Vector3.one;
	Transform parentT;
	internal readonly List<Transform> children = new List<Transform>();

	internal Transform() { }

	// Setting the parent keeps the world position, rotation and (as far as it can) scale.
	public Transform parent {
		get { return parentT; }
		set {
			if (ReferenceEquals(value, parentT)) return;
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			SetParentRaw(value);
			position = p;
			rotation = r;
			localScl = parentT == null ? s : Div(s, parentT.lossyScale);
			if (gameObject.activeInHierarchy) EngineCore.AwakeTree(gameObject);
			else EngineCore.StopInactiveCoroutines();
		}
	}

	internal void SetParentRaw(Transform p) {
		if (parentT != null) parentT.children.Remove(this);
		parentT = p;
		if (p != null) p.children.Add(this);
	}

	public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
	public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
	public Vector3 localScale { get { return localScl; } set { localScl = value; } }

	public Vector3 position {
		get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
		set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
	}

	public Quaternion rotation {
		get { return parentT == null ? localRot : parentT.rotation * localRot; }
		set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
	}

	public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

	// Degrees, each 0..360.
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
	public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public Vector3 up { get { return rotation * Vector3.up; } }
	public Vector3 right { get { return rotation * Vector3.right; } }

	/// <summary>
	/// This stub scales by lossyScale along this object's own axes. So for a rotated child of a
	/// non-uniformly scaled parent it gives other points than Unity, which applies each ancestor's
	/// scale in that ancestor's own frame.
	/// </summary>
	public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
	public Vector3 InverseTransformPoint(Vector3 p) { return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale); }

	public Matrix4x4 worldToLocalMatrix { get { return Matrix4x4.InverseTRS(position, rotation, lossyScale); } }

	static Vector3 Div(Vector3 a, Vector3 b) {
		return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}

	public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
	public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
	public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

	public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
		Vector3 d = worldPosition - position;
		if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
	}

	// Euler degrees (z, then x, then y) about the object's own axes.
	public void Rotate(Vector3 eulerAngles) { localRot = localRot * Quaternion.Euler(eulerAngles); }

	// A child by name, or a path of names through the children ("a/b").
	public Transform Find(string name) {
		Transform t = this;
		foreach (string part in name.Split('/')) {
			Transform next = null;
			foreach (Transform c in t.children)
				if (c.gameObject.name == part) { next = c; break; }
			if (next == null) return null;
			t = next;
		}
		return t;
	}

	public Transform FindChild(string name) { return Find(name); }
	public Transform GetChild(int index) { return children[index]; }
	public int childCount { get { return children.Count; } }

	public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
}

}
