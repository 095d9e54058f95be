// Stand-in for the Unity engine (UnityEngine): renderers, materials, meshes, lights, text meshes, particles, GUI textures, animation and terrain; nothing is drawn, the values set are kept and read back.
using System.Collections.Generic;

namespace UnityEngine {

public enum PrimitiveType { Cube = 3 }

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

	// World box of a TextMesh: its text length times a fixed glyph size (other renderers: empty).
	public Bounds bounds {
		get {
			Vector3 s = transform.lossyScale;
			TextMesh tm = GetComponent<TextMesh>();
			if (tm == null) return new Bounds(transform.position, Vector3.zero);
			string text = tm.text ?? "";
			float w = text.Length * TextMesh.GlyphWidth * tm.characterSize, h = (text.Split('\n').Length) * TextMesh.GlyphHeight * tm.characterSize;
			return new Bounds(transform.position, new Vector3(Mathf.Abs(w * s.x), Mathf.Abs(h * s.y), 0));
		}
	}
}

public class MeshRenderer : Renderer { }

public class SkinnedMeshRenderer : Renderer { }

public class LineRenderer : Renderer {
	public bool useWorldSpace = true;
	Vector3[] positions = new Vector3[0];

	public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
	public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	public void SetWidth(float start, float end) { }
	public void SetColors(Color start, Color end) { }

	// Read-back of the line (Unity's later API name).
	public Vector3 GetPosition(int index) { return positions[index]; }
}

public class Mesh : Object {
	// The mesh filter this mesh is the own copy of (see MeshFilter.mesh).
	internal MeshFilter owner;
	Vector3[] verts = new Vector3[0];
	Vector2[] uvs = new Vector2[0];
	int[] tris = new int[0];

	// Like Unity, the arrays are handed out and taken in as copies.
	public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
	public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = (Vector2[])value.Clone(); } }
	public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
	public int vertexCount { get { return verts.Length; } }

	// Nothing reads normals or bounds here, so none are kept.
	public void RecalculateNormals() { }
	public void RecalculateBounds() { }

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
	public Color color = Color.white;
}

public class Flare : Object { }

public class LensFlare : Behaviour {
	public float brightness = 1;
	public Flare flare;
}

public class ParticleEmitter : Component {
	public bool enabled { get; set; } = true;
	public float minEnergy = 3;
	public float maxEnergy = 3;
}

public class GUITexture : Behaviour {
	public Rect pixelInset;
	public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
}

public enum TextAnchor { UpperLeft }

public class GUIStyleState {
	public Color textColor = Color.black;
}

public class GUIStyle {
	public TextAnchor alignment;
	public int fontSize;
	public GUIStyleState normal = new GUIStyleState();
}

public class AnimationState {
	public float normalizedTime;
	public float speed = 1;
	internal float length = 1;

	// Unity's tracked references test as false when missing.
	public static implicit operator bool(AnimationState s) { return s != null; }
}

// Holds the clips the host gave it (Host.AddClip), as the editor does; a missing clip's state is null.
// Play runs the state's normalizedTime by speed / length per second until it stops at 0 or 1 (clamped, as ClampForever).
public class Animation : Behaviour {
	internal readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
	AnimationState playing;

	public AnimationState this[string name] { get { AnimationState state; states.TryGetValue(name, out state); return state; } }

	public bool Play(string animation) {
		playing = this[animation];
		return playing != null;
	}

	void Update() {
		if (playing != null) playing.normalizedTime = Mathf.Clamp01(playing.normalizedTime + playing.speed * Time.deltaTime / playing.length);
	}
}

// Flat until the host gives it a heightmap (Host.SetTerrainHeights): world heights, [y, x] samples across the piece.
public class TerrainData : Object {
	internal float[,] heights = new float[1, 1];

	// Bilinear between the samples; x and y run 0..1 across the piece (clamped).
	public float GetInterpolatedHeight(float x, float y) {
		float fx = Mathf.Clamp01(x) * (heights.GetLength(1) - 1), fy = Mathf.Clamp01(y) * (heights.GetLength(0) - 1);
		int x0 = (int)fx, y0 = (int)fy, x1 = System.Math.Min(x0 + 1, heights.GetLength(1) - 1), y1 = System.Math.Min(y0 + 1, heights.GetLength(0) - 1);
		float a = Mathf.Lerp(heights[y0, x0], heights[y0, x1], fx - x0), b = Mathf.Lerp(heights[y1, x0], heights[y1, x1], fx - x0);
		return Mathf.Lerp(a, b, fy - y0);
	}
}

public class Terrain : Behaviour {
	public TerrainData terrainData;
}

}
