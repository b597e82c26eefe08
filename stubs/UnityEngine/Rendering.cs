// Stand-in for the Unity engine (not the engine itself): no renderer. Materials, meshes, renderers
// and particle systems hold their state; GL keeps the quads drawn in the frame; the camera
// projects with a 60 degree perspective. Written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader, where Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width = 256;
		public int height = 256;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public int renderQueue;
		public Color color = Color.white;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(string contents) { shader = new Shader { name = contents }; }

		/// <summary>
		/// The property name is ignored and the one color field is set, where Unity sets the named
		/// property.
		/// </summary>
		public void SetColor(string propertyName, Color value) { color = value; }
		public void SetPass(int pass) { GL.material = this; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : new Vector2(0, 0); }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		List<int[]> submeshes = new List<int[]> { new int[0] };

		public int subMeshCount { get { return submeshes.Count; } }
		public int[] GetTriangles(int submesh) { return submeshes[submesh]; }
		public int[] triangles
		{
			get { List<int> all = new List<int>(); foreach (int[] s in submeshes) all.AddRange(s); return all.ToArray(); }
			set { submeshes = new List<int[]> { value }; }
		}

		internal static Mesh Cube()
		{
			Mesh m = new Mesh { name = "Cube" };
			List<Vector3> v = new List<Vector3>(), n = new List<Vector3>();
			List<Vector2> uv = new List<Vector2>();
			List<int> t = new List<int>();
			Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
			for (int f = 0; f < 6; f++)
			{
				Vector3 normal = axes[f % 3] * (f < 3 ? 1f : -1f);
				Vector3 a = axes[(f + 1) % 3] * 0.5f, b = axes[(f + 2) % 3] * 0.5f, c = normal * 0.5f;
				int start = v.Count;
				v.Add(c - a - b); v.Add(c - a + b); v.Add(c + a + b); v.Add(c + a - b);
				for (int i = 0; i < 4; i++) n.Add(normal);
				uv.Add(new Vector2(0, 0)); uv.Add(new Vector2(0, 1)); uv.Add(new Vector2(1, 1)); uv.Add(new Vector2(1, 0));
				t.AddRange(new int[] { start, start + 1, start + 2, start, start + 2, start + 3 });
			}
			m.vertices = v.ToArray();
			m.normals = n.ToArray();
			m.uv = uv.ToArray();
			m.triangles = t.ToArray();
			return m;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		/// <summary>
		/// Both names share one field; in Unity, reading mesh gives the filter its own copy of the
		/// shared mesh.
		/// </summary>
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		/// <summary>
		/// Returns the shared array itself, where Unity's materials hands out copies owned by this
		/// renderer, so a change here reaches every user of a material.
		/// </summary>
		public Material[] materials { get { return sharedMaterials; } }
		public Material material
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new Material[] { value }; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public int emitted;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Emit(int count) { emitted += count; }
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.AllSceneObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tanHalf = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(0.5f + 0.5f * local.x / (local.z * tanHalf * aspect), 0.5f + 0.5f * local.y / (local.z * tanHalf), local.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
		}
	}

	public static class GL
	{
		public const int QUADS = 7;

		// One quad drawn in the frame: its corners, colour and texture.
		public class Quad
		{
			public Vector3[] vertices;
			public Color color;
			public Texture texture;
		}

		public static List<Quad> quads = new List<Quad>();
		internal static Material material;
		static int mode;
		static Color color = UnityEngine.Color.white;
		static List<Vector3> vertices = new List<Vector3>();

		public static void Begin(int mode)
		{
			GL.mode = mode;
			vertices.Clear();
			color = material != null ? material.color : UnityEngine.Color.white;
		}
		public static void Color(Color c) { color = c; }
		public static void TexCoord(Vector3 v) { }
		public static void Vertex3(float x, float y, float z)
		{
			vertices.Add(new Vector3(x, y, z));
			if (mode == QUADS && vertices.Count == 4)
			{
				quads.Add(new Quad { vertices = vertices.ToArray(), color = color, texture = material != null ? material.mainTexture : null });
				vertices.Clear();
			}
		}
		public static void End() { vertices.Clear(); }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadPixelMatrix() { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { }
	}
}
