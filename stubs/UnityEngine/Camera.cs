// Stand-in for the Unity engine (UnityEngine): Camera, with its projection for screen rays and points (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine {

public class Camera : Behaviour {
	public float fieldOfView = 60;
	public bool orthographic;
	public float orthographicSize = 5;
	public float nearClipPlane = 0.3f;
	public float depth;
	public bool useOcclusionCulling = true;
	// Viewport rect, 0..1 of the screen.
	public Rect rect = new Rect(0, 0, 1, 1);

	public Rect pixelRect {
		get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
	}
	public float pixelWidth { get { return pixelRect.width; } }
	public float pixelHeight { get { return pixelRect.height; } }
	public float aspect { get { return pixelWidth / pixelHeight; } }

	// The enabled cameras of active objects.
	public static Camera[] allCameras {
		get {
			List<Camera> list = new List<Camera>();
			foreach (Object o in FindObjectsOfType(typeof(Camera)))
				if (((Camera)o).enabled) list.Add((Camera)o);
			return list.ToArray();
		}
	}

	// A ray from the near plane through the screen point (pixels, origin bottom left).
	public Ray ScreenPointToRay(Vector3 position) {
		Vector3 p = ViewPoint(position, 1f);
		if (orthographic) {
			p.z = nearClipPlane;
			return new Ray(transform.position + transform.rotation * p, transform.rotation * Vector3.forward);
		}
		return new Ray(transform.position + transform.rotation * (p * nearClipPlane), transform.rotation * p);
	}

	// The world point at distance position.z in front of the camera under the screen point.
	public Vector3 ScreenToWorldPoint(Vector3 position) {
		Vector3 p = ViewPoint(position, position.z);
		return transform.position + transform.rotation * p;
	}

	// The camera-space point under a screen point at depth z (for a perspective camera; an
	// orthographic one keeps x and y whatever the depth).
	Vector3 ViewPoint(Vector3 screen, float z) {
		Rect r = pixelRect;
		float nx = (screen.x - r.x) / r.width * 2f - 1f, ny = (screen.y - r.y) / r.height * 2f - 1f;
		if (orthographic) return new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, z);
		float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		return new Vector3(nx * t * aspect * z, ny * t * z, z);
	}
}

}
