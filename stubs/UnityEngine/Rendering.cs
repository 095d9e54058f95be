// Stand-in for the Unity engine (UnityEngine): renderers, materials, meshes, lights, text meshes, particles, GUI textures, animation and terrain; nothing is drawn, the values set are kept and read back.
using System.Collections.Generic;

namespace UnityEngine {

public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

public class Shader : Object {
	// Every name is found.
	public static Shader Find(string name) {
		Shader s = new Shader();
		s.name = name;
		return s;
	}
}

public class Material : Object {
	public Shader shader;
	public Color color = Color.white;
	public Texture mainTexture;
	public Vector2 mainTextureOffset = Vector2.zero;
	public Vector2 mainTextureScale = Vector2.one;
	// The renderer this material is the own instance of (see Renderer.material).
	internal Renderer owner;

	public Material(Shader shader) { this.shader = shader; }
	public Material(Material source) {
		name = source.name;
		shader = source.shader;
		color = source.color;
		mainTexture = source.mainTexture;
		mainTextureOffset = source.mainTextureOffset;
		mainTextureScale = source.mainTextureScale;
	}
}

public class Renderer : Component {
	public bool enabled { get; set; } = true;
	public bool castShadows = true;
	public bool receiveShadows = true;
	Material[] mats = new Material[0];

	public Material sharedMaterial {
		get { return mats.Length > 0 ? mats[0] : null; }
		set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
	}

	// As in Unity, reading material gives this renderer its own copy of the shared material.
	public Material material {
		get {
			Material m = sharedMaterial;
			if (m == null || m.owner != this) {
				m = m == null ? new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" } : new Material(m);
				m.name += " (Instance)";
				m.owner = this;
				sharedMaterial = m;
			}
			return m;
		}
		set { sharedMaterial = value; }
	}

	public Material[] materials {
		get { return (Material[])mats.Clone(); }
		set { mats = value != null ? (Material[])value.Clone() : new Material[0]; }
	}

	// World box: a TextMesh's text length times a fixed glyph size, else the mesh bounds.
	public Bounds bounds {
		get {
			Vector3 s = transform.lossyScale;
			TextMesh tm = GetComponent<TextMesh>();
			if (tm != null) {
				string text = tm.text ?? "";
				float w = text.Length * TextMesh.GlyphWidth * tm.characterSize, h = (text.Split('\n').Length) * TextMesh.GlyphHeight * tm.characterSize;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(w * s.x), Mathf.Abs(h * s.y), 0));
			}
			MeshFilter mf = GetComponent<MeshFilter>();
			if (mf != null && mf.sharedMesh != null) {
				Bounds b = mf.sharedMesh.bounds;
				Vector3 size = Vector3.Scale(b.size, s);
				return new Bounds(transform.position + transform.rotation * Vector3.Scale(b.center, s), new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)));
			}
			return new Bounds(transform.position, Vector3.zero);
		}
	}
}

public class MeshRenderer : Renderer { }

public class SkinnedMeshRenderer : Renderer { }

public class LineRenderer : Renderer {
	public bool useWorldSpace = true;
	Vector3[] positions = new Vector3[0];
	float startWidth = 1, endWidth = 1;
	Color startColor = Color.white, endColor = Color.white;

	public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
	public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

	// Read-back of the line (Unity's later API names).
	public int positionCount { get { return positions.Length; } }
	public Vector3 GetPosition(int index) { return positions[index]; }
}

public class Mesh : Object {
	// The mesh filter this mesh is the own copy of (see MeshFilter.mesh).
	internal MeshFilter owner;
	Vector3[] verts = new Vector3[0], norms = new Vector3[0];
	Vector2[] uvs = new Vector2[0];
	int[] tris = new int[0];
	public Bounds bounds;

	// Like Unity, the arrays are handed out and taken in as copies.
	public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
	public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = (Vector3[])value.Clone(); } }
	public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
	public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
	public int vertexCount { get { return verts.Length; } }

	// Each vertex normal is the normalized sum of the normals of the triangles that use it.
	public void RecalculateNormals() {
		norms = new Vector3[verts.Length];
		for (int i = 0; i + 2 < tris.Length; i += 3) {
			Vector3 n = Vector3.Cross(verts[tris[i + 1]] - verts[tris[i]], verts[tris[i + 2]] - verts[tris[i]]).normalized;
			norms[tris[i]] += n;
			norms[tris[i + 1]] += n;
			norms[tris[i + 2]] += n;
		}
		for (int i = 0; i < norms.Length; i++) norms[i] = norms[i].normalized;
	}

	public void RecalculateBounds() {
		if (verts.Length == 0) { bounds = new Bounds(); return; }
		Vector3 min = verts[0], max = verts[0];
		foreach (Vector3 v in verts) {
			min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
			max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
		}
		bounds = new Bounds((min + max) * 0.5f, max - min);
	}

	// Reorders data for the graphics card in Unity.
	public void Optimize() { }

	internal Mesh Copy() {
		Mesh m = (Mesh)MemberwiseClone();
		m.name = name + " Instance";
		return m;
	}
}

public class MeshFilter : Component {
	public Mesh sharedMesh;

	// As in Unity, reading mesh gives this filter its own copy of a shared mesh (a copied object's filter shares the original's until then).
	public Mesh mesh {
		get {
			if (sharedMesh == null || sharedMesh.owner != this) {
				sharedMesh = sharedMesh == null ? new Mesh() : sharedMesh.Copy();
				sharedMesh.owner = this;
			}
			return sharedMesh;
		}
		set {
			sharedMesh = value;
			if (value != null) value.owner = this;
		}
	}
}

public class TextMesh : Component {
	// World size of one character at characterSize 1.
	internal const float GlyphWidth = 0.5f, GlyphHeight = 1f;

	public string text = "";
	public float characterSize = 1;
}

public class Light : Behaviour {
	public float intensity = 1;
	public Color color = Color.white;
}

public class Flare : Object { }

public class LensFlare : Behaviour {
	public float brightness = 1;
	public Flare flare;
}

public class ParticleEmitter : Component {
	public bool enabled { get; set; } = true;
	public bool emit = true;
	public float minEnergy = 3;
	public float maxEnergy = 3;
}

public class GUITexture : Behaviour {
	public Rect pixelInset;
	public Texture texture;
	public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
}

public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

public class GUIStyleState {
	public Color textColor = Color.black;
}

public class GUIStyle {
	public TextAnchor alignment;
	public int fontSize;
	public GUIStyleState normal = new GUIStyleState();
}

public class AnimationClip : Object {
	public float length = 1;
}

public class AnimationState {
	public readonly string name;
	public readonly float length;
	public float normalizedTime;
	public float speed = 1;
	internal bool playing;

	internal AnimationState(string name, float length) { this.name = name; this.length = length; }

	// Unity's tracked references test as false when missing.
	public static implicit operator bool(AnimationState s) { return s != null; }
}

// Keeps its states; playing does not move time on.
public class Animation : Behaviour {
	readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

	public AnimationState this[string name] {
		get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
	}

	public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(newName, clip.length); }

	public bool Play(string animation) {
		AnimationState s = this[animation];
		if (s == null) return false;
		foreach (AnimationState other in states.Values) other.playing = false;
		s.playing = true;
		return true;
	}

	public bool IsPlaying(string name) {
		AnimationState s = this[name];
		return s != null && s.playing;
	}
}

// A height field of heightmapResolution squared samples (0..1 of size.y), flat until SetHeights.
public class TerrainData : Object {
	public Vector3 size = new Vector3(2000, 600, 2000);
	public int heightmapResolution = 33;
	float[,] heights;

	// heights[row (z), column (x)] starting at sample (xBase, yBase).
	public void SetHeights(int xBase, int yBase, float[,] values) {
		if (heights == null) heights = new float[heightmapResolution, heightmapResolution];
		for (int r = 0; r < values.GetLength(0); r++)
			for (int c = 0; c < values.GetLength(1); c++)
				heights[yBase + r, xBase + c] = values[r, c];
	}

	// World height at normalized x and y (0..1), interpolated between samples.
	public float GetInterpolatedHeight(float x, float y) {
		if (heights == null) return 0;
		int n = heightmapResolution - 1;
		float fx = Mathf.Clamp01(x) * n, fy = Mathf.Clamp01(y) * n;
		int x0 = Mathf.Min(Mathf.FloorToInt(fx), n - 1), y0 = Mathf.Min(Mathf.FloorToInt(fy), n - 1);
		float tx = fx - x0, ty = fy - y0;
		float a = heights[y0, x0] + (heights[y0, x0 + 1] - heights[y0, x0]) * tx;
		float b = heights[y0 + 1, x0] + (heights[y0 + 1, x0 + 1] - heights[y0 + 1, x0]) * tx;
		return (a + (b - a) * ty) * size.y;
	}
}

public class Terrain : Behaviour {
	public TerrainData terrainData;
}

}
