// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour (invokes, coroutines) and the script attributes.
using System;
using System.Collections;

namespace UnityEngine {

public class Component : Object {
	internal GameObject go;
	internal bool awoken, started;
	// FixedUpdate, Update, LateUpdate of its type (null where it has none), once the frame loop has looked.
	internal System.Reflection.MethodInfo[] frameCalls;

	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public Rigidbody rigidbody { get { return go.rigidbody; } }
	public Renderer renderer { get { return go.renderer; } }
	public Camera camera { get { return go.camera; } }
	public string tag { get { return go.tag; } set { go.tag = value; } }

	public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
	public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
	public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
}

public class Behaviour : Component {
	public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour {
	// Calls the method after time seconds of game time (not while timeScale is 0).
	public void Invoke(string methodName, float time) { EngineCore.AddInvoke(this, methodName, time, false, 0); }
	public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineCore.AddInvoke(this, methodName, time, true, repeatRate); }
	public void CancelInvoke(string methodName) { EngineCore.CancelInvoke(this, methodName); }

	// Runs at once up to the first yield, then on after each frame's Update.
	public Coroutine StartCoroutine(IEnumerator routine) { return EngineCore.StartCoroutine(this, routine); }
}

// Returned by StartCoroutine; a coroutine yielding it waits until it ends.
public sealed class Coroutine {
	internal bool done;
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class HideInInspector : Attribute { }

[AttributeUsage(AttributeTargets.Class)]
public sealed class ExecuteInEditMode : Attribute { }

[AttributeUsage(AttributeTargets.Class)]
public sealed class AddComponentMenu : Attribute {
	public AddComponentMenu(string menuName) { }
}

}
