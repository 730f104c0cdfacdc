// Stand-in for the Unity engine: renderers, materials, textures, meshes, lights and render settings; they hold their state and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public partial class Shader : Object
	{
		static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
		public static Shader Find(string name) => new Shader { name = name };
		public static int PropertyToID(string name) { lock (s_Ids) { if (!s_Ids.TryGetValue(name, out int id)) s_Ids[name] = id = s_Ids.Count + 1; return id; } }
		public int renderQueue { get; set; } = 2000;
	}

	public partial class Material : Object
	{
		// The properties; a copy made by Instantiate (a field-by-field copy) takes its own on first use.
		sealed class Props
		{
			public Material owner;
			public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
			public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
			public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
			public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
			public readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
			public Props CopyFor(Material m)
			{
				var p = new Props { owner = m };
				foreach (var kv in colors) p.colors[kv.Key] = kv.Value;
				foreach (var kv in floats) p.floats[kv.Key] = kv.Value;
				foreach (var kv in textures) p.textures[kv.Key] = kv.Value;
				foreach (var kv in offsets) p.offsets[kv.Key] = kv.Value;
				foreach (var kv in scales) p.scales[kv.Key] = kv.Value;
				return p;
			}
		}
		Props m_Props;
		Props P { get { if (m_Props == null) m_Props = new Props { owner = this }; else if (!ReferenceEquals(m_Props.owner, this)) m_Props = m_Props.CopyFor(this); return m_Props; } }

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			name = source.name;
			CopyPropertiesFromMaterial(source);
		}
		internal Material() { name = ""; }

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = -1;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			shader = mat.shader;
			m_Props = mat.P.CopyFor(this);
		}
		public bool HasProperty(string name) => P.colors.ContainsKey(name) || P.floats.ContainsKey(name) || P.textures.ContainsKey(name);
		public void SetColor(string name, Color value) => P.colors[name] = value;
		public Color GetColor(string name) => P.colors.TryGetValue(name, out Color c) ? c : Color.white;
		public void SetFloat(string name, float value) => P.floats[name] = value;
		public float GetFloat(string name) => P.floats.TryGetValue(name, out float f) ? f : 0f;
		public void SetInt(string name, int value) => P.floats[name] = value;
		public int GetInt(string name) => (int)GetFloat(name);
		public void SetTexture(string name, Texture value) => P.textures[name] = value;
		public Texture GetTexture(string name) => P.textures.TryGetValue(name, out Texture t) ? t : null;
		public void SetTextureOffset(string name, Vector2 value) => P.offsets[name] = value;
		public Vector2 GetTextureOffset(string name) => P.offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
		public void SetTextureScale(string name, Vector2 value) => P.scales[name] = value;
		public Vector2 GetTextureScale(string name) => P.scales.TryGetValue(name, out Vector2 v) ? v : Vector2.one;
	}

	public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

	public partial class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public partial class Texture2D : Texture
	{
		Color[] m_Pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width; this.height = height; format = textureFormat;
			m_Pixels = new Color[Math.Max(0, width * height)];
			name = "";
		}
		internal Texture2D() { name = ""; }
		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
		public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Fill(16, Color.white)); return t; } }
		public static Texture2D blackTexture { get { var t = new Texture2D(4, 4); t.SetPixels(Fill(16, Color.black)); return t; } }
		static Color[] Fill(int n, Color c) { var a = new Color[n]; for (int i = 0; i < n; i++) a[i] = c; return a; }
		public Color GetPixel(int x, int y) => m_Pixels != null && x >= 0 && y >= 0 && x < width && y < height ? m_Pixels[y * width + x] : Color.clear;
		public void SetPixel(int x, int y, Color color) { if (m_Pixels != null && x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color; }
		public Color[] GetPixels() => (Color[])(m_Pixels ?? new Color[0]).Clone();
		public void SetPixels(Color[] colors) { if (m_Pixels != null) Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length)); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public bool Resize(int width, int height) { this.width = width; this.height = height; m_Pixels = new Color[width * height]; return true; }
	}

	public partial class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; name = ""; }
	}

	public partial class Mesh : Object
	{
		public Mesh() { name = ""; }
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
	}

	public partial class Renderer : Component
	{
		Material[] m_Shared = new Material[0];
		// Set to this renderer's own token once it holds its own copies; a copy made by Instantiate has another token.
		readonly object m_Token = new object();
		object m_InstancedBy;
		bool m_Instanced { get => ReferenceEquals(m_InstancedBy, m_Token); set => m_InstancedBy = value ? m_Token : null; }

		public bool enabled { get; set; } = true;
		public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;
		public int sortingOrder { get; set; }
		public Bounds bounds => new Bounds(transform.position, Vector3.zero);

		public Material sharedMaterial
		{
			get => m_Shared.Length > 0 ? m_Shared[0] : null;
			set { if (m_Shared.Length == 0) m_Shared = new Material[1]; m_Shared[0] = value; }
		}
		public Material[] sharedMaterials
		{
			get => (Material[])m_Shared.Clone();
			set { m_Shared = value != null ? (Material[])value.Clone() : new Material[0]; m_Instanced = false; }
		}
		// As Unity: the first ask for .material/.materials gives this renderer its own copies.
		public Material material
		{
			get { Instance(); return m_Shared.Length > 0 ? m_Shared[0] : null; }
			set { sharedMaterial = value; m_Instanced = true; }
		}
		public Material[] materials
		{
			get { Instance(); return (Material[])m_Shared.Clone(); }
			set { sharedMaterials = value; m_Instanced = true; }
		}
		void Instance()
		{
			if (m_Instanced) return;
			m_Instanced = true;
			for (int i = 0; i < m_Shared.Length; i++)
				if (m_Shared[i] != null) m_Shared[i] = new Material(m_Shared[i]) { name = m_Shared[i].name + " (Instance)" };
		}
	}

	public partial class MeshRenderer : Renderer { }

	public partial class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get; set; }
	}

	public partial class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public Mesh sharedMesh { get; set; }
		public bool updateWhenOffscreen { get; set; }
	}

	public enum LightType { Spot, Directional, Point, Area }
	public enum LightShadows { None, Hard, Soft }

	public partial class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Directional;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float shadowStrength { get; set; } = 1f;
		public LightShadows shadows { get; set; }
	}

	public static partial class RenderSettings
	{
		public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
		public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);
		public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);
		public static Color ambientLight { get => ambientSkyColor; set => ambientSkyColor = value; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
