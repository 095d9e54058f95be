// Stand-in for the Unity engine (UnityEngine): rigidbodies (moved by their velocity, no simulation), colliders, raycasts, collisions, layers.
using System.Collections.Generic;

namespace UnityEngine {

public class Rigidbody : Component {
	public Vector3 velocity;
	public Vector3 angularVelocity;
	public float mass = 1;
	public float drag;
	public bool useGravity = true;
	public bool isKinematic;
	public Vector3 centerOfMass;

	// A force applied over one fixed step.
	public void AddForce(Vector3 force) {
		if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
	}

	// Called by the frame loop each fixed step, like a script's FixedUpdate.
	void FixedUpdate() {
		if (!isKinematic) transform.position += velocity * Time.fixedDeltaTime;
	}
}

public class Collider : Component {
	public bool enabled { get; set; } = true;
	public bool isTrigger;

	// Distance along the normalized ray to where it enters this collider; a ray starting inside does not hit.
	// Only boxes and spheres are hit.
	internal virtual bool Intersect(Vector3 origin, Vector3 dir, out float distance) { distance = 0; return false; }
}

public class BoxCollider : Collider {
	public Vector3 center = Vector3.zero;
	public Vector3 size = Vector3.one;

	// Slab test in the box's own axes.
	internal override bool Intersect(Vector3 origin, Vector3 dir, out float distance) {
		distance = 0;
		Quaternion inv = Quaternion.Inverse(transform.rotation);
		Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
		Vector3 o = inv * (origin - transform.TransformPoint(center)), d = inv * dir, e = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
		float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
		for (int i = 0; i < 3; i++) {
			float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, ei = i == 0 ? e.x : i == 1 ? e.y : e.z;
			if (Mathf.Abs(di) < 1e-9f) {
				if (oi < -ei || oi > ei) return false;
				continue;
			}
			float t1 = (-ei - oi) / di, t2 = (ei - oi) / di;
			if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
			tmin = Mathf.Max(tmin, t1);
			tmax = Mathf.Min(tmax, t2);
			if (tmin > tmax) return false;
		}
		if (tmin < 0) return false;
		distance = tmin;
		return true;
	}
}

public class SphereCollider : Collider {
	public Vector3 center = Vector3.zero;
	public float radius = 0.5f;

	internal override bool Intersect(Vector3 origin, Vector3 dir, out float distance) {
		distance = 0;
		Vector3 s = transform.lossyScale, oc = origin - transform.TransformPoint(center);
		float r = Mathf.Abs(radius) * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
		float b = Vector3.Dot(oc, dir), c = oc.sqrMagnitude - r * r;
		if (c < 0) return false;
		float disc = b * b - c;
		if (disc < 0 || b > 0) return false;
		distance = -b - Mathf.Sqrt(disc);
		return true;
	}
}

// Not simulated: isGrounded is set by the host (Host.SetGrounded).
public class WheelCollider : Collider {
	public bool isGrounded { get; internal set; }
}

public struct RaycastHit {
	public Vector3 point;
	public float distance;
	public Collider collider;

	public Transform transform { get { return collider != null ? collider.transform : null; } }
}

public static class Physics {
	public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity); }
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity); }

	// Nearest enabled box or sphere collider of an active object (triggers too, as Unity 4 does;
	// the "Ignore Raycast" layer is skipped as by Unity's default layer mask).
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
		hitInfo = new RaycastHit();
		Vector3 dir = direction.normalized;
		if (dir == Vector3.zero) return false;
		bool found = false;
		foreach (Object o in EngineCore.FindAll(typeof(Collider), false)) {
			Collider c = (Collider)o;
			if (!c.enabled || c.gameObject.layer == 2) continue;
			float d;
			if (c.Intersect(origin, dir, out d) && d <= distance && (!found || d < hitInfo.distance)) {
				found = true;
				hitInfo.distance = d;
				hitInfo.point = origin + dir * d;
				hitInfo.collider = c;
			}
		}
		return found;
	}
}

public struct ContactPoint {
	public Vector3 point;
}

// Built by the host to send OnCollisionEnter/Stay/Exit: the other object and the contact points.
public class Collision {
	readonly GameObject other;
	readonly ContactPoint[] points;

	public Collision(GameObject other, params Vector3[] contactPoints) {
		this.other = other;
		points = new ContactPoint[contactPoints.Length];
		for (int i = 0; i < points.Length; i++) points[i].point = contactPoints[i];
	}

	public GameObject gameObject { get { return other; } }
	public Transform transform { get { return other != null ? other.transform : null; } }
	public ContactPoint[] contacts { get { return points; } }
}

public struct LayerMask {
	// Unity's built-in layers and the project's own.
	static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
		{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "AircraftShadow", 8 }
	};

	public static int NameToLayer(string layerName) {
		int layer;
		return layers.TryGetValue(layerName, out layer) ? layer : -1;
	}
}

}
