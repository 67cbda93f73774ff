// Stand-in for the engine's scripting API: renderers, materials, shaders, meshes, lights, particles, Graphics and GL (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// A plain array: reading it neither copies nor instances materials, while Unity's getter
		/// returns a new array of instanced materials.
		/// </summary>
		public Material[] materials = new Material[0];

		public Material sharedMaterial
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set
			{
				if (materials.Length == 0)
					materials = new Material[1];
				materials[0] = value;
			}
		}

		[NonSerialized] bool instanced;

		// The renderer's own copy of its shared material, made on first use.
		public Material material
		{
			get
			{
				if (!instanced && sharedMaterial != null)
					sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
				instanced = true;
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				instanced = true;
			}
		}

		/// <summary>
		/// Only enabled and active here, while Unity is true only when some camera renders it.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f;
		public float endWidth = 1f;
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class Shader : Object
	{
		public static int globalMaximumLOD = int.MaxValue;

		public static Shader Find(string name)
		{
			// Never null here, while Unity returns null for a shader it cannot find.
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		public Shader shader;
		[NonSerialized] Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Material(string contents)
		{
			// Takes the first quoted text as the shader name and compiles nothing, while Unity
			// builds a shader from the contents.
			string[] parts = contents.Split('"');
			shader = Shader.Find(parts.Length > 1 ? parts[1] : "");
		}

		internal override Object CloneObject()
		{
			return new Material(this);
		}

		T Get<T>(string name, T fallback)
		{
			return properties.TryGetValue(name, out object v) && v is T t ? t : fallback;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		/// <summary>
		/// Fixed at 1, while Unity gives the shader's pass count.
		/// </summary>
		public int passCount { get { return 1; } }

		public bool HasProperty(string propertyName)
		{
			// True only for properties set on this material, while Unity asks the shader.
			return properties.ContainsKey(propertyName);
		}

		public void SetColor(string propertyName, Color color)
		{
			properties[propertyName] = color;
		}

		public Color GetColor(string propertyName)
		{
			return Get(propertyName, default(Color));
		}

		public void SetFloat(string propertyName, float value)
		{
			properties[propertyName] = value;
		}

		public void SetVector(string propertyName, Vector4 vector)
		{
			properties[propertyName] = vector;
		}

		public void SetTexture(string propertyName, Texture texture)
		{
			properties[propertyName] = texture;
		}

		public Texture GetTexture(string propertyName)
		{
			return Get<Texture>(propertyName, null);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			properties[propertyName + "/offset"] = offset;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			properties[propertyName + "/scale"] = scale;
		}

		public Vector2 GetTextureScale(string propertyName)
		{
			return Get(propertyName + "/scale", Vector2.one);
		}

		public bool SetPass(int pass)
		{
			// Activates nothing and always reports success, while Unity sets up the pass for
			// drawing.
			return true;
		}
	}

	public enum ProceduralCacheSize { Tiny, Medium, Heavy, NoLimit, None }
	public enum ProceduralProcessorUsage { Unsupported, One, Half, All }

	public class ProceduralMaterial : Material
	{
		public ProceduralCacheSize cacheSize;
		public bool isProcessing;
		public static ProceduralProcessorUsage substanceProcessorUsage;

		public ProceduralMaterial() : base((Shader)null)
		{
		}

		public void SetProceduralFloat(string inputName, float value)
		{
		}

		public void SetProceduralEnum(string inputName, int value)
		{
		}

		public void RebuildTextures()
		{
		}

		public Texture[] GetGeneratedTextures()
		{
			return new Texture[0];
		}
	}

	public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public Vector2[] uv = new Vector2[0];
		public Vector2[] uv2 = new Vector2[0];
		public Color[] colors = new Color[0];
		public Color32[] colors32 = new Color32[0];
		public Bounds bounds;
		List<int[]> indices = new List<int[]> { new int[0] };

		public int vertexCount { get { return vertices.Length; } }

		public int subMeshCount
		{
			get { return indices.Count; }
			set
			{
				while (indices.Count < value)
					indices.Add(new int[0]);
				if (value < indices.Count)
					indices.RemoveRange(value, indices.Count - value);
			}
		}

		public int[] triangles
		{
			get
			{
				List<int> all = new List<int>();
				foreach (int[] i in indices)
					all.AddRange(i);
				return all.ToArray();
			}
			set
			{
				// Bounds keep their old value, while Unity recalculates them when triangles are
				// assigned.
				subMeshCount = 1;
				indices[0] = value;
			}
		}

		public int[] GetIndices(int submesh)
		{
			return indices[submesh];
		}

		public void SetIndices(int[] indices, MeshTopology topology, int submesh)
		{
			this.indices[submesh] = indices;
		}

		internal override Object CloneObject()
		{
			Mesh m = (Mesh)base.CloneObject();
			m.indices = new List<int[]>(indices);
			return m;
		}

		/// <summary>
		/// Empty here, while Unity computes normals from the triangles.
		/// </summary>
		public void RecalculateNormals()
		{
		}

		/// <summary>
		/// Empty, so bounds keep their last value, while Unity fits them to the vertices.
		/// </summary>
		public void RecalculateBounds()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		public Mesh mesh
		{
			// Gives the shared mesh itself, while Unity gives this filter its own copy on first
			// access.
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class LODGroup : Component
	{
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public float startLifetime = 5f;
		public float startSize = 1f;
		public float startSpeed = 5f;
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat = null, int pass = -1)
		{
		}

		public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix)
		{
		}

		public static void DrawTexture(Rect screenRect, Texture texture, Material mat = null)
		{
		}

		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color, Material mat = null)
		{
		}

		public static void SetRenderTarget(RenderTexture rt)
		{
		}
	}

	public static class GL
	{
		public const int TRIANGLE_STRIP = 5;
		public const int QUADS = 7;

		public static void Begin(int mode)
		{
		}

		public static void End()
		{
		}

		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
		{
		}

		public static void Color(Color c)
		{
		}

		public static void TexCoord(Vector3 v)
		{
		}

		public static void TexCoord3(float x, float y, float z)
		{
		}

		public static void Vertex(Vector3 v)
		{
		}

		public static void Vertex3(float x, float y, float z)
		{
		}

		public static void LoadOrtho()
		{
		}

		public static void LoadProjectionMatrix(Matrix4x4 mat)
		{
		}

		public static void MultMatrix(Matrix4x4 mat)
		{
		}

		public static void PushMatrix()
		{
		}

		public static void PopMatrix()
		{
		}

		public static void Viewport(Rect pixelRect)
		{
		}
	}
}
