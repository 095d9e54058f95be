// Stand-in for the Unity engine (UnityEngine): the math types (vectors, quaternions, matrices, colours, rects, bounds, rays, Mathf, Random).
using System;
using System.Globalization;

namespace UnityEngine {

/// <summary>
/// Float value types and helpers for vectors, rotations, matrices, colours and scalar math, built
/// on System.Math; vectors, quaternions and colours compare approximately, and Quaternion builds on
/// the Vector3 and Mathf methods.
/// </summary>
public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 one { get { return new Vector2(1, 1); } }

	public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }

	public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }

	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
	public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

	public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y); }
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 down { get { return new Vector3(0, -1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 back { get { return new Vector3(0, 0, -1); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

	public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public Vector3 normalized { get { return Normalize(this); } }

	public static Vector3 Normalize(Vector3 v) {
		float m = v.magnitude;
		return m > 1e-5f ? v / m : zero;
	}
	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross(Vector3 a, Vector3 b) {
		return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
	// Angle in degrees between two directions, 0..180.
	public static float Angle(Vector3 from, Vector3 to) {
		return Mathf.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1f, 1f)) * Mathf.Rad2Deg;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	// Unity compares vectors approximately.
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

	public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	// Unity's order: rotate about z, then x, then y (all in world axes), i.e. q = qY * qX * qZ.
	public static Quaternion Euler(float x, float y, float z) {
		return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	}
	public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		axis = axis.normalized;
		float h = angle * Mathf.Deg2Rad * 0.5f, s = Mathf.Sin(h);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Mathf.Cos(h));
	}

	// Euler angles in degrees, each 0..360, such that Euler(eulerAngles) gives this rotation.
	public Vector3 eulerAngles {
		get {
			Quaternion q = Normalize(this);
			float m02 = 2 * (q.x * q.z + q.w * q.y), m22 = 1 - 2 * (q.x * q.x + q.y * q.y);
			float m10 = 2 * (q.x * q.y + q.w * q.z), m11 = 1 - 2 * (q.x * q.x + q.z * q.z);
			float m12 = 2 * (q.y * q.z - q.w * q.x);
			float m00 = 1 - 2 * (q.y * q.y + q.z * q.z), m20 = 2 * (q.x * q.z - q.w * q.y);
			float ex = Mathf.Asin(Mathf.Clamp(-m12, -1f, 1f)), ey, ez;
			if (Mathf.Abs(m12) < 0.999999f) {
				ey = Mathf.Atan2(m02, m22);
				ez = Mathf.Atan2(m10, m11);
			} else {
				ey = Mathf.Atan2(-m20, m00);
				ez = 0;
			}
			return new Vector3(Angle360(ex * Mathf.Rad2Deg), Angle360(ey * Mathf.Rad2Deg), Angle360(ez * Mathf.Rad2Deg));
		}
		set { this = Euler(value); }
	}

	static float Angle360(float a) {
		a = a % 360f;
		if (a < 0) a += 360f;
		return a >= 360f || a == 0 ? 0 : a;
	}

	public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
		Vector3 f = forward.normalized;
		// A zero viewing vector gives identity here with nothing logged, while Unity logs that the
		// look rotation viewing vector is zero before returning identity.
		if (f == Vector3.zero) return identity;
		Vector3 r = Vector3.Cross(upwards, f);
		if (r.sqrMagnitude < 1e-10f) {
			// Looking along the up vector: keep world right (or forward) as the right axis.
			r = Vector3.right - f * Vector3.Dot(Vector3.right, f);
			if (r.sqrMagnitude < 1e-10f) r = Vector3.forward - f * Vector3.Dot(Vector3.forward, f);
		}
		r = r.normalized;
		Vector3 u = Vector3.Cross(f, r);
		return FromAxes(r, u, f);
	}

	// Rotation whose matrix has the columns r, u, f.
	static Quaternion FromAxes(Vector3 r, Vector3 u, Vector3 f) {
		float m00 = r.x, m10 = r.y, m20 = r.z, m01 = u.x, m11 = u.y, m21 = u.z, m02 = f.x, m12 = f.y, m22 = f.z;
		float tr = m00 + m11 + m22;
		Quaternion q;
		if (tr > 0) {
			float s = Mathf.Sqrt(tr + 1f) * 2;
			q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
		} else if (m00 > m11 && m00 > m22) {
			float s = Mathf.Sqrt(1f + m00 - m11 - m22) * 2;
			q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
		} else if (m11 > m22) {
			float s = Mathf.Sqrt(1f + m11 - m00 - m22) * 2;
			q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
		} else {
			float s = Mathf.Sqrt(1f + m22 - m00 - m11) * 2;
			q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
		}
		return Normalize(q);
	}

	public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

	public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

	// Angle in degrees between two rotations.
	public static float Angle(Quaternion a, Quaternion b) {
		float d = Mathf.Min(Mathf.Abs(Dot(a, b)), 1f);
		return Mathf.Acos(d) * 2f * Mathf.Rad2Deg;
	}

	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t);
		if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
		return Normalize(new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
	}

	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t);
		float d = Dot(a, b);
		if (d < 0) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
		if (d > 0.9995f) return Lerp(a, b, t);
		float th = (float)Math.Acos(d), s = (float)Math.Sin(th);
		float wa = (float)Math.Sin((1 - t) * th) / s, wb = (float)Math.Sin(t * th) / s;
		return Normalize(new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb));
	}

	static Quaternion Normalize(Quaternion q) {
		float m = Mathf.Sqrt(Dot(q, q));
		return m < 1e-8f ? identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
	}

	// a * b: rotate by b, then by a.
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = 2f * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}

	public static bool operator ==(Quaternion a, Quaternion b) { return Dot(a, b) > 0.999999f; }
	public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

	public override bool Equals(object o) { return o is Quaternion && this == (Quaternion)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
}

// Column-vector convention as in Unity: mRowColumn, translation in column 3.
public struct Matrix4x4 {
	public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

	// The inverse of translation * rotation * scale: row i is the rotated axis i divided by scale i.
	internal static Matrix4x4 InverseTRS(Vector3 pos, Quaternion q, Vector3 s) {
		Vector3 r = q * Vector3.right / s.x, u = q * Vector3.up / s.y, f = q * Vector3.forward / s.z;
		Matrix4x4 m = new Matrix4x4();
		m.m00 = r.x; m.m01 = r.y; m.m02 = r.z; m.m03 = -Vector3.Dot(r, pos);
		m.m10 = u.x; m.m11 = u.y; m.m12 = u.z; m.m13 = -Vector3.Dot(u, pos);
		m.m20 = f.x; m.m21 = f.y; m.m22 = f.z; m.m23 = -Vector3.Dot(f, pos);
		m.m33 = 1;
		return m;
	}

	public Vector3 MultiplyVector(Vector3 v) {
		return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z);
	}
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }

	public static Color red { get { return new Color(1, 0, 0, 1); } }
	public static Color green { get { return new Color(0, 1, 0, 1); } }
	public static Color blue { get { return new Color(0, 0, 1, 1); } }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
	public static Color black { get { return new Color(0, 0, 0, 1); } }
	public static Color yellow { get { return new Color(1, 0.921568632f, 0.0156862754f, 1); } }
	public static Color cyan { get { return new Color(0, 1, 1, 1); } }
	public static Color magenta { get { return new Color(1, 0, 1, 1); } }
	public static Color clear { get { return new Color(0, 0, 0, 0); } }

	// Unity compares colours approximately, as four-component vectors.
	public static bool operator ==(Color x, Color y) {
		float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
		return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
	}
	public static bool operator !=(Color x, Color y) { return !(x == y); }

	public override bool Equals(object o) { return o is Color && this == (Color)o; }
	public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ (a.GetHashCode() >> 1); }
	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
}

public struct Color32 {
	public byte r, g, b, a;

	public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static implicit operator Color32(Color c) {
		return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
	}
	public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

	static byte ToByte(float v) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255f); }
}

public struct Rect {
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

	public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
}

public struct Bounds {
	public Vector3 center, size;

	public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
}

public struct Ray {
	Vector3 o, d;

	public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }

	public Vector3 origin { get { return o; } set { o = value; } }
	public Vector3 direction { get { return d; } set { d = value.normalized; } }

	public override string ToString() { return "Origin: " + o + ", Dir: " + d; }
}

public static class Mathf {
	public const float PI = (float)Math.PI;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = 180f / PI;
	public const float Infinity = float.PositiveInfinity;

	public static float Abs(float f) { return Math.Abs(f); }
	public static int Abs(int i) { return Math.Abs(i); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Cos(float f) { return (float)Math.Cos(f); }
	public static float Tan(float f) { return (float)Math.Tan(f); }
	public static float Asin(float f) { return (float)Math.Asin(f); }
	public static float Acos(float f) { return (float)Math.Acos(f); }
	public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	public static float Min(float a, float b) { return a < b ? a : b; }
	public static float Max(float a, float b) { return a > b ? a : b; }
	public static int Max(int a, int b) { return a > b ? a : b; }
	public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
	public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
	public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	public static float Floor(float f) { return (float)Math.Floor(f); }
	public static int RoundToInt(float f) { return (int)Math.Round(f); }
	public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }
	// Shortest difference between two angles in degrees, -180..180.
	public static float DeltaAngle(float current, float target) {
		float d = Repeat(target - current, 360f);
		return d > 180f ? d - 360f : d;
	}
}

public static class Random {
	static System.Random rng = new System.Random();

	// Integer range: max exclusive.
	public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
	// Float range: max inclusive.
	public static float Range(float min, float max) { return min + (max - min) * value; }
	// 0..1, both inclusive.
	public static float value { get { return rng.Next(0x1000001) / (float)0x1000000; } }
}

}
