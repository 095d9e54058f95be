// Stand-in for iTween (tweening library): Hash and RotateBy with linear easing and its loop types.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none, loop, pingPong }
	public enum EaseType { linear }

	private Vector3 amount;
	private float time;
	private LoopType loopType;
	private float elapsed;
	private float direction = 1f;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// Rotates target by "amount" (or "x"/"y"/"z") full turns in its own space over "time" seconds
	// (default 1). Keys are read case-insensitively, as iTween does; "easetype" and "islocal" are accepted.
	public static void RotateBy(GameObject target, Hashtable args) {
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry entry in args) {
			a[((string)entry.Key).ToLowerInvariant()] = entry.Value;
		}

		Vector3 turns = a.Contains("amount") ? (Vector3)a["amount"] : Vector3.zero;
		if (a.Contains("x")) { turns.x = Convert.ToSingle(a["x"]); }
		if (a.Contains("y")) { turns.y = Convert.ToSingle(a["y"]); }
		if (a.Contains("z")) { turns.z = Convert.ToSingle(a["z"]); }

		iTween tween = target.AddComponent<iTween>();
		tween.amount = turns * 360f;
		tween.time = a.Contains("time") ? Convert.ToSingle(a["time"]) : 1f;
		tween.loopType = a.Contains("looptype") ? (LoopType)a["looptype"] : LoopType.none;
	}

	void Update() {
		float dt = Time.deltaTime;
		while (dt > 0f) {
			float step = Mathf.Min(dt, time - elapsed);
			transform.Rotate(amount * (direction * step / time));
			elapsed += step;
			dt -= step;
			if (elapsed < time) {
				return;
			}
			if (loopType == LoopType.none) {
				Destroy(this);
				return;
			}
			if (loopType == LoopType.pingPong) {
				direction = -direction;
			}
			elapsed = 0f;
		}
	}
}
