// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object (null once destroyed, Instantiate, Destroy, finding).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	string objName = "";
	internal bool destroyed;

	// A component shares its object's name.
	public string name {
		get { Component c = this as Component; return c != null ? c.gameObject.name : objName; }
		set { Component c = this as Component; if (c != null) c.gameObject.name = value; else objName = value; }
	}

	static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

	// A destroyed object compares equal to null, as in Unity.
	public static bool operator ==(Object a, Object b) {
		bool aa = Alive(a), ba = Alive(b);
		return aa && ba ? ReferenceEquals(a, b) : aa == ba;
	}
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return Alive(o); }

	public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
	public override int GetHashCode() { return base.GetHashCode(); }
	public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

	// A GameObject (or a component's object) is copied with its children, components and their fields.
	public static Object Instantiate(Object original) {
		Transform t = Source(original).transform;
		return Instantiate(original, t.position, t.rotation);
	}

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject src = Source(original);
		Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
		List<Component> components = new List<Component>();
		GameObject copy = CopyTree(src, null, map, components);
		foreach (Component c in components) CopyFields(c, (Component)map[c], map);
		copy.name = src.name + "(Clone)";
		copy.transform.localPosition = position;
		copy.transform.localRotation = rotation;
		EngineCore.AwakeTree(copy);
		return (Object)map[original];
	}

	static GameObject Source(Object original) {
		if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
		return original as GameObject ?? ((Component)original).gameObject;
	}

	// New objects and empty components for the tree; fields are filled once every copy exists.
	static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> components) {
		GameObject go = new GameObject(src.name);
		go.tag = src.tag;
		go.layer = src.layer;
		go.isStatic = src.isStatic;
		go.active = src.active;
		map[src] = go;
		map[src.transform] = go.transform;
		go.transform.SetParentRaw(parent);
		go.transform.localPosition = src.transform.localPosition;
		go.transform.localRotation = src.transform.localRotation;
		go.transform.localScale = src.transform.localScale;
		foreach (Component c in src.components) {
			if (c is Transform) continue;
			Component n = (Component)Activator.CreateInstance(c.GetType(), true);
			go.Attach(n);
			map[c] = n;
			components.Add(c);
		}
		foreach (Transform child in src.transform.children.ToArray()) CopyTree(child.gameObject, go.transform, map, components);
		return go;
	}

	static void CopyFields(Component src, Component dst, Dictionary<object, object> map) {
		for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			CopyDeclaredFields(t, src, dst, map);
		if (src is Behaviour) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
	}

	static void CopyDeclaredFields(Type t, object src, object dst, Dictionary<object, object> map) {
		foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			f.SetValue(dst, CopyValue(f.GetValue(src), map));
	}

	static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

	// References into the copied tree point to the copies; other engine objects are shared. Arrays,
	// lists, dictionaries and the game's own plain classes are copied (once each), as Unity's
	// serialization copies them; anything else is shared.
	static object CopyValue(object v, Dictionary<object, object> map) {
		if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
		object m;
		if (map.TryGetValue(v, out m)) return m;
		Type type = v.GetType();
		if (v is Object) return v;
		if (v is Array) {
			Array a = (Array)v, n = (Array)a.Clone();
			map[v] = n;
			if (a.Rank == 1)
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
			return n;
		}
		Type generic = type.IsGenericType ? type.GetGenericTypeDefinition() : null;
		if (v is ArrayList || generic == typeof(List<>)) {
			IList n = (IList)Activator.CreateInstance(type);
			map[v] = n;
			foreach (object e in (IList)v) n.Add(CopyValue(e, map));
			return n;
		}
		if (generic == typeof(Dictionary<,>)) {
			IDictionary n = (IDictionary)Activator.CreateInstance(type);
			map[v] = n;
			foreach (DictionaryEntry e in (IDictionary)v) n[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
			return n;
		}
		if (type.Assembly == typeof(Object).Assembly) {
			object n = memberwiseClone.Invoke(v, null);
			map[v] = n;
			for (Type t = type; t != null; t = t.BaseType) CopyDeclaredFields(t, v, n, map);
			return n;
		}
		return v;
	}

	// Destroyed at the end of the frame, or once t seconds of game time have passed.
	public static void Destroy(Object obj, float t = 0f) {
		if (!ReferenceEquals(obj, null)) EngineCore.ScheduleDestroy(obj, t);
	}

	public static void DontDestroyOnLoad(Object target) {
		GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
		if (go != null) go.keepOnLoad = true;
	}

	// Objects and components of active scene objects, as an array of the asked type.
	public static Object[] FindObjectsOfType(Type type) {
		List<Object> found = EngineCore.FindAll(type, false);
		Array a = Array.CreateInstance(type, found.Count);
		for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
		return (Object[])a;
	}

	public static Object FindObjectOfType(Type type) {
		List<Object> found = EngineCore.FindAll(type, true);
		return found.Count > 0 ? found[0] : null;
	}

	public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
}

}
