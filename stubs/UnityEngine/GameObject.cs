// Stand-in for the Unity engine (UnityEngine): GameObject, a named object holding components in a hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public sealed class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();
	readonly Transform tr;
	internal bool active = true, isAsset, keepOnLoad;

	public string tag { get; set; } = "Untagged";
	public int layer { get; set; }
	public bool isStatic { get; set; }

	public GameObject(string name) {
		this.name = name;
		isAsset = EngineCore.assetMode > 0;
		EngineCore.Register(this);
		tr = new Transform();
		Attach(tr);
	}

	internal void Attach(Component c) {
		c.go = this;
		components.Add(c);
	}

	public GameObject gameObject { get { return this; } }
	public Transform transform { get { return tr; } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }

	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }

	// Becoming active wakes components that have not been awake yet; going inactive stops coroutines.
	public void SetActive(bool value) {
		active = value;
		if (value) EngineCore.AwakeTree(this);
		else EngineCore.StopInactiveCoroutines();
	}

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

	public Component AddComponent(Type componentType) {
		Component c = (Component)Activator.CreateInstance(componentType, true);
		Attach(c);
		EngineCore.AwakeTree(this);
		return c;
	}

	public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

	public Component GetComponent(Type type) {
		foreach (Component c in components)
			if (type.IsInstanceOfType(c)) return c;
		return null;
	}

	// By class name.
	public Component GetComponent(string type) {
		foreach (Component c in components)
			if (c.GetType().Name == type) return c;
		return null;
	}

	// This object and its descendants, depth first; inactive ones only when asked.
	public T GetComponentInChildren<T>() where T : Component {
		List<T> list = new List<T>();
		Collect(this, list, false, true);
		return list.Count > 0 ? list[0] : null;
	}

	public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component {
		List<T> list = new List<T>();
		Collect(this, list, includeInactive, false);
		return list.ToArray();
	}

	static bool Collect<T>(GameObject go, List<T> list, bool includeInactive, bool firstOnly) where T : Component {
		if (!includeInactive && !go.activeInHierarchy) return false;
		foreach (Component c in go.components) {
			if (!(c is T)) continue;
			list.Add((T)c);
			if (firstOnly) return true;
		}
		foreach (Transform child in go.tr.children)
			if (Collect(child.gameObject, list, includeInactive, firstOnly)) return true;
		return false;
	}

	// Sent to every component having a method of that name, public or private, taking the value or nothing.
	public void SendMessage(string methodName, object value = null) { EngineCore.SendMessage(this, methodName, value); }

	// An active scene object by name, or by a path of names ("a/b"; "/a/b" from a root).
	public static GameObject Find(string name) {
		string[] parts = name.Split('/');
		foreach (GameObject go in EngineCore.scene) {
			if (go.destroyed || !go.activeInHierarchy) continue;
			Transform t = go.tr;
			int i = parts.Length - 1;
			for (; i >= 0 && t != null && t.gameObject.name == parts[i]; i--) t = t.parent;
			if (i < 0 || (i == 0 && parts[0] == "" && t == null)) return go;
		}
		return null;
	}

	public static GameObject FindGameObjectWithTag(string tag) {
		GameObject[] all = FindGameObjectsWithTag(tag);
		return all.Length > 0 ? all[0] : null;
	}

	public static GameObject[] FindGameObjectsWithTag(string tag) {
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject go in EngineCore.scene)
			if (!go.destroyed && go.activeInHierarchy && go.tag == tag) list.Add(go);
		return list.ToArray();
	}

	// A cube is a unit cube mesh (24 vertices, uv per face) with a renderer and a box collider.
	public static GameObject CreatePrimitive(PrimitiveType type) {
		GameObject go = new GameObject(type.ToString());
		MeshFilter filter = go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		if (type == PrimitiveType.Cube) {
			filter.mesh = CubeMesh();
			go.AddComponent<BoxCollider>();
		}
		return go;
	}

	static Mesh CubeMesh() {
		Vector3[] normals = { Vector3.forward, Vector3.back, Vector3.up, Vector3.down, Vector3.right, Vector3.left };
		Vector3[] verts = new Vector3[24];
		Vector2[] uv = new Vector2[24];
		int[] tris = new int[36];
		for (int f = 0; f < 6; f++) {
			// u x v = n, so (p0, p1, p2) faces outward by the engine's winding.
			Vector3 n = normals[f], v = n.y != 0 ? Vector3.forward : Vector3.up, u = Vector3.Cross(v, n);
			Vector3 c = n * 0.5f;
			u *= 0.5f;
			v *= 0.5f;
			verts[f * 4] = c - u - v; verts[f * 4 + 1] = c + u - v; verts[f * 4 + 2] = c + u + v; verts[f * 4 + 3] = c - u + v;
			uv[f * 4] = new Vector2(0, 0); uv[f * 4 + 1] = new Vector2(1, 0); uv[f * 4 + 2] = new Vector2(1, 1); uv[f * 4 + 3] = new Vector2(0, 1);
			int[] quad = { 0, 1, 2, 0, 2, 3 };
			for (int i = 0; i < 6; i++) tris[f * 6 + i] = f * 4 + quad[i];
		}
		Mesh mesh = new Mesh();
		mesh.name = "Cube";
		mesh.vertices = verts;
		mesh.uv = uv;
		mesh.triangles = tris;
		return mesh;
	}
}

}
