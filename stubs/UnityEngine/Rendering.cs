// Stands in for the rendering side of the Unity engine: textures, sprites, fonts, shaders,
// materials, meshes and the components that would draw them (renderers, text meshes, legacy GUI
// textures and texts, lights, projectors, particle systems). Nothing is drawn: assets are blank
// placeholders with a name, and components hold the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		// A blank placeholder; the host names it and may size it.
		public Texture() : this(128, 128)
		{
		}

		public Texture(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height)
		{
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }
	}

	public class Font : Object
	{
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();

		// Every name is found: the same shader object comes back for the same name.
		public static Shader Find(string name)
		{
			if (name == null)
				return null;
			lock (s_Found)
			{
				Shader shader;
				if (!s_Found.TryGetValue(name, out shader) || shader == null)
				{
					shader = new Shader { name = name };
					s_Found[name] = shader;
				}
				return shader;
			}
		}
	}

	public class Material : Object
	{
		// Properties by name; "_Color" is color and "_MainTex" is mainTexture.
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

		public Material()
		{
			m_Colors["_Color"] = Color.white;
		}

		public Material(Shader shader) : this()
		{
			this.shader = shader;
		}

		public Material(Material source) : this()
		{
			if (source == null)
				return;
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			foreach (KeyValuePair<string, Color> pair in source.m_Colors)
				m_Colors[pair.Key] = pair.Value;
			foreach (KeyValuePair<string, Texture> pair in source.m_Textures)
				m_Textures[pair.Key] = pair.Value;
		}

		public Shader shader { get; set; }

		public int renderQueue { get; set; } = 2000;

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

		public Vector2 mainTextureOffset { get; set; } = new Vector2(0f, 0f);

		public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);

		public void SetColor(string propertyName, Color value)
		{
			m_Colors[propertyName] = value;
		}

		// A colour never set reads as the usual shader default: half-grey for the particle
		// shaders' "_TintColor", white otherwise.
		public Color GetColor(string propertyName)
		{
			Color value;
			if (m_Colors.TryGetValue(propertyName, out value))
				return value;
			if (propertyName == "_TintColor")
				return new Color(0.5f, 0.5f, 0.5f, 0.5f);
			return Color.white;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			m_Textures[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture value;
			return m_Textures.TryGetValue(propertyName, out value) ? value : null;
		}
	}

	public class Mesh : Object
	{
		Color[] m_Colors = new Color[0];

		// A blank mesh has no vertices; the host may give it some.
		public int vertexCount { get; set; }

		public Color[] colors
		{
			get { return (Color[])m_Colors.Clone(); }
			set { m_Colors = value != null ? (Color[])value.Clone() : new Color[0]; }
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		[NonSerialized]
		bool m_Instanced;

		// As in the engine, the first read gives this filter a copy of its shared mesh of its own.
		public Mesh mesh
		{
			get
			{
				if (!m_Instanced)
				{
					Mesh copy = new Mesh();
					if (sharedMesh != null)
					{
						copy.name = sharedMesh.name + " Instance";
						copy.vertexCount = sharedMesh.vertexCount;
						copy.colors = sharedMesh.colors;
					}
					sharedMesh = copy;
					m_Instanced = true;
				}
				return sharedMesh;
			}
			set
			{
				sharedMesh = value;
				m_Instanced = value != null;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		public Material sharedMaterial { get; set; }

		// True once sharedMaterial is this renderer's own copy; copies of the renderer make their own.
		[NonSerialized]
		bool m_Instanced;

		// As in the engine, the first read gives this renderer a copy of its shared material, so
		// changing it leaves the asset and other renderers alone.
		public Material material
		{
			get
			{
				if (!m_Instanced)
				{
					Material copy = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					copy.name = (sharedMaterial != null ? sharedMaterial.name : "Default-Material") + " (Instance)";
					sharedMaterial = copy;
					m_Instanced = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				m_Instanced = false;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace { get; set; } = true;

		Vector3[] m_Positions = new Vector3[0];

		public int positionCount
		{
			get { return m_Positions.Length; }
			set
			{
				Vector3[] resized = new Vector3[Math.Max(0, value)];
				Array.Copy(m_Positions, resized, Math.Min(m_Positions.Length, resized.Length));
				m_Positions = resized;
			}
		}

		public void SetVertexCount(int count)
		{
			positionCount = count;
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds: " + index);
				return;
			}
			m_Positions[index] = position;
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public Font font { get; set; }
		public int fontSize { get; set; }
	}

	// The legacy screen-space picture.
	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
	}

	// The legacy screen-space text.
	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}

	public class Projector : Behaviour
	{
		public float farClipPlane { get; set; } = 100f;
		public Material material { get; set; }
	}

	// Emits nothing: Play starts it, Stop ends it, and a system never played is not playing.
	public class ParticleSystem : Component
	{
		bool m_Playing;

		public bool enableEmission { get; set; } = true;

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		public void Play()
		{
			m_Playing = true;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}
}
