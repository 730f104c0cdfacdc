// Stand-in for the Unity engine: renderers, materials, textures, meshes, lights and render settings; they hold their state and draw nothing.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public partial class Shader : Object
	{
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

		public Material(Material source)
		{
			name = source.name;
			CopyPropertiesFromMaterial(source);
		}
		internal Material() { name = ""; }

		public Shader shader { get; set; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

		public void CopyPropertiesFromMaterial(Material mat)
		{
			shader = mat.shader;
			m_Props = mat.P.CopyFor(this);
		}
		public void SetColor(string name, Color value) => P.colors[name] = value;
		public Color GetColor(string name) => P.colors.TryGetValue(name, out Color c) ? c : Color.white;
		public void SetFloat(string name, float value) => P.floats[name] = value;
		public float GetFloat(string name) => P.floats.TryGetValue(name, out float f) ? f : 0f;
		public void SetTexture(string name, Texture value) => P.textures[name] = value;
		public Texture GetTexture(string name) => P.textures.TryGetValue(name, out Texture t) ? t : null;
		public void SetTextureOffset(string name, Vector2 value) => P.offsets[name] = value;
		public Vector2 GetTextureOffset(string name) => P.offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
		public void SetTextureScale(string name, Vector2 value) => P.scales[name] = value;
		public Vector2 GetTextureScale(string name) => P.scales.TryGetValue(name, out Vector2 v) ? v : Vector2.one;
	}

	public partial class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public partial class Texture2D : Texture
	{
		internal Texture2D() { name = ""; }
	}

	public partial class Mesh : Object
	{
		public Mesh() { name = ""; }
	}

	public partial class Renderer : Component
	{
		Material[] m_Shared = new Material[0];
		// Set to this renderer's own token once it holds its own copies; a copy made by Instantiate has another token.
		readonly object m_Token = new object();
		object m_InstancedBy;
		bool m_Instanced { get => ReferenceEquals(m_InstancedBy, m_Token); set => m_InstancedBy = value ? m_Token : null; }

		public bool enabled { get; set; } = true;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;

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

	public partial class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones { get; set; } = new Transform[0];
		public Mesh sharedMesh { get; set; }
		public bool updateWhenOffscreen { get; set; }
	}

	public partial class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float shadowStrength { get; set; } = 1f;
	}

	public static partial class RenderSettings
	{
		public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
		public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);
		public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);
	}
}

namespace UnityEngine.Rendering
{
	/// <summary>
	/// Unity's enum also has TwoSided and ShadowsOnly, which this stub lacks.
	/// </summary>
	public enum ShadowCastingMode { Off, On }
}
