// Stand-in for the engine's rendering data (materials, renderers, meshes, textures, lights, GUI, particles): it keeps what is set
// so it can be read back; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class Shader : Object {
	}

	public class Material : Object {
		public Shader shader;
		Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material (Shader shader) { this.shader = shader; }
		public Material (Material source) {
			shader = source.shader;
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		T Get<T> (string name) { object v; return properties.TryGetValue(name, out v) ? (T)v : default(T); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetColor (string name, Color value) { properties[name] = value; }
		public Color GetColor (string name) { return properties.ContainsKey(name) ? Get<Color>(name) : Color.white; }
		public void SetFloat (string name, float value) { properties[name] = value; }
		public float GetFloat (string name) { return Get<float>(name); }
		public void SetVector (string name, Vector4 value) { properties[name] = value; }
		public Vector4 GetVector (string name) { return Get<Vector4>(name); }
		public void SetMatrix (string name, Matrix4x4 value) { properties[name] = value; }
		public Matrix4x4 GetMatrix (string name) { return Get<Matrix4x4>(name); }
		public void SetTexture (string name, Texture value) { properties[name] = value; }
		public Texture GetTexture (string name) { return Get<Texture>(name); }
		public void SetTextureOffset (string name, Vector2 offset) { properties[name + "_Offset"] = offset; }
		public Vector2 GetTextureOffset (string name) { return Get<Vector2>(name + "_Offset"); }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[1];
		[System.NonSerialized] List<Material> instances = new List<Material>();

		public Material sharedMaterial {
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
		}
		// Gives this renderer its own copy of the shared material on first use, as the engine does.
		public Material material {
			get { return materials.Length > 0 ? materials[0] : null; }
			set { sharedMaterial = value; }
		}
		public Material[] materials {
			get {
				for (int i = 0; i < sharedMaterials.Length; i++) {
					Material m = sharedMaterials[i];
					if (m == null || instances.Contains(m)) continue;
					sharedMaterials[i] = new Material(m) { name = m.name + " (Instance)" };
					instances.Add(sharedMaterials[i]);
				}
				return sharedMaterials.ToArray();
			}
			set { sharedMaterials = value.ToArray(); }
		}
	}
	public class MeshRenderer : Renderer {}

	public class Mesh : Object {
		Vector3[] _vertices = new Vector3[0];
		int[] _triangles = new int[0];
		public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }

		// The unit cube of CreatePrimitive(Cube).
		internal static Mesh Cube () {
			var m = new Mesh { name = "Cube" };
			var v = new Vector3[8];
			for (int i = 0; i < 8; i++) v[i] = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
			m.vertices = v;
			// Eight shared corners in this stub, where Unity's cube primitive has 24 vertices,
			// four per face, for the same count of 12 triangles as here.
			m.triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 };
			return m;
		}
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		Color[] pixels;
		public Texture2D (int width, int height) {
			this.width = width; this.height = height;
			pixels = new Color[width * height];
		}
		// Coordinates wrap, as with the default repeat wrap mode.
		int Index (int x, int y) { return ((y % height + height) % height) * width + (x % width + width) % width; }
		public void SetPixel (int x, int y, Color color) { pixels[Index(x, y)] = color; }
		public Color GetPixel (int x, int y) { return pixels[Index(x, y)]; }
		public void SetPixels (Color[] colors) { pixels = (Color[])colors.Clone(); }
		public void Apply () {} // uploads to the GPU in the engine; pixels here are already readable
	}

	public class RenderTexture : Texture {
		/// <summary>
		/// The depth argument is ignored in this stub; in Unity it sets the bits of the texture's
		/// depth buffer.
		/// </summary>
		public RenderTexture (int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public sealed class Cubemap : Texture {}

	// Keeps the material it last drew through (the last image effect's pass of a frame).
	public static class Graphics {
		public static Material lastMaterial;
		/// <summary>
		/// No pixels are copied into dest here, unlike Unity, which renders source into dest
		/// through the material's shader.
		/// </summary>
		public static void Blit (Texture source, RenderTexture dest, Material mat) { lastMaterial = mat; }
	}

	public sealed class Light : Behaviour {
		public float intensity = 1f;
	}

	public sealed class TextMesh : Component {
		public string text = "";
	}

	public sealed class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class GUIStyleState {
		public Color textColor = Color.black;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	// Records the label texts drawn in OnGUI into Host.labels.
	public static class GUI {
		public static void Label (Rect position, string text, GUIStyle style) { Host.labels.Add(text); }
	}

	// Plays on awake; emission settings are kept as set.
	public sealed class ParticleSystem : Component {
		bool playing = true;
		public bool enableEmission = true;
		public float emissionRate = 10f, startSpeed = 5f, startLifetime = 5f;
		public bool isPlaying { get { return playing; } }
		public void Play (bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.playing = true; }
		public void Stop (bool withChildren = true) { foreach (ParticleSystem p in Family(withChildren)) p.playing = false; }
		IEnumerable<ParticleSystem> Family (bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }
	}
}
