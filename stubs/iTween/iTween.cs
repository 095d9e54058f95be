// Stand-in for iTween (tweening library): Hash and RotateBy with linear easing, once or looping.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum LoopType { none, loop }
	public enum EaseType { linear }

	private Vector3 amount;
	private float time;
	private LoopType loopType;
	private float elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// Rotates target by "x"/"y"/"z" full turns in its own space over "time" seconds (default 1), keys
	// as the game writes them; "easeType" (linear) and "isLocal" are accepted.
	public static void RotateBy(GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.amount = new Vector3(Turns(args, "x"), Turns(args, "y"), Turns(args, "z")) * 360f;
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.loopType = args.Contains("loopType") ? (LoopType)args["loopType"] : LoopType.none;
	}

	private static float Turns(Hashtable args, string axis) {
		return args.Contains(axis) ? Convert.ToSingle(args[axis]) : 0f;
	}

	// Linear: each frame turns its share of the amount; a single run stops at the end.
	void Update() {
		float step = loopType == LoopType.loop ? Time.deltaTime : Mathf.Min(Time.deltaTime, time - elapsed);
		transform.Rotate(amount * (step / time));
		elapsed += step;
		if (loopType == LoopType.none && elapsed >= time) {
			Destroy(this);
		}
	}
}
