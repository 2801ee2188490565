// Engine stand-in: renderers, mesh filters, colliders, projector and particle system: state
// only, no drawing and no physics.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		Material _instance;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }

		public Material sharedMaterial
		{
			get => m_Materials.Length > 0 ? m_Materials[0] : null;
			set
			{
				if (m_Materials.Length == 0)
					m_Materials = new Material[1];
				m_Materials[0] = value;
				_instance = null;
			}
		}

		public Material[] sharedMaterials
		{
			get => (Material[])m_Materials.Clone();
			set => m_Materials = (Material[])(value ?? new Material[0]).Clone();
		}

		/// <summary>The renderer's own copy of its first material, made on first use, as the engine does.</summary>
		public Material material
		{
			get
			{
				if (_instance == null && sharedMaterial != null)
				{
					_instance = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
					m_Materials[0] = _instance;
				}
				return _instance ?? sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				_instance = value;
			}
		}

		/// <summary>Visible when enabled on an active object (there is no view to cull against).</summary>
		public bool isVisible => m_Enabled && gameObject.activeInHierarchy;

		/// <summary>The object's world box: its mesh's extent, or a point at its position.</summary>
		public Bounds bounds
		{
			get
			{
				var mesh = GetComponent<MeshFilter>()?.sharedMesh;
				// The box starts as a point at the object's position, so that position is always
				// inside it, which Unity's bounds need not contain; without a MeshFilter mesh (a
				// SpriteRenderer, for one) only that point remains.
				var b = new Bounds(transform.position, Vector3.zero);
				if (mesh != null)
					foreach (var v in mesh.vertices)
						b.Encapsulate(transform.TransformPoint(v));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = new Color(1f, 1f, 1f, 1f);

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public Color color { get => m_Color; set => m_Color = value; }
	}

	public sealed class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;

		public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
		/// <summary>
		/// In this stub mesh is the shared mesh itself, unlike Unity, which gives the filter its
		/// own copy on first access, so edits made through it reach every user of that mesh.
		/// </summary>
		public Mesh mesh { get => m_Mesh; set => m_Mesh = value; }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
	}

	public sealed class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = new Vector3(1f, 1f, 1f);

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 size { get => m_Size; set => m_Size = value; }
	}

	public sealed class MeshCollider : Collider
	{
		[SerializeField] Mesh m_Mesh;

		public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
	}

	public sealed class Projector : Behaviour
	{
		[SerializeField] Material m_Material;

		public Material material { get => m_Material; set => m_Material = value; }
	}

	public sealed class ParticleSystem : Component
	{
		[SerializeField] Color m_StartColor = new Color(1f, 1f, 1f, 1f);
		[SerializeField] float m_Duration = 5f;
		[SerializeField] bool m_Looping = true;
		float _playStart = -1f;

		public Color startColor { get => m_StartColor; set => m_StartColor = value; }

		public MainModule main => new MainModule(this);

		public bool isPlaying => IsAlive();

		public void Play() => _playStart = Time.time;

		public void Stop() => _playStart = -1f;

		/// <summary>Alive while playing: for its duration, or until stopped when it loops.</summary>
		public bool IsAlive() => IsAlive(true);

		/// <summary>
		/// withChildren is ignored in this stub, unlike Unity, which also checks child systems.
		/// </summary>
		public bool IsAlive(bool withChildren) =>
			_playStart >= 0f && (m_Looping || Time.time < _playStart + m_Duration);

		public struct MainModule
		{
			readonly ParticleSystem _system;

			internal MainModule(ParticleSystem system) => _system = system;

			public MinMaxGradient startColor
			{
				get => new MinMaxGradient(_system.m_StartColor);
				set => _system.m_StartColor = value.color;
			}
		}

		public struct MinMaxGradient
		{
			public Color color;

			public MinMaxGradient(Color color) => this.color = color;

			public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
		}
	}

	public sealed class TextMesh : Component
	{
		[SerializeField] string m_Text = "";
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize;
		[SerializeField] FontStyle m_FontStyle;
		[SerializeField] float m_CharacterSize = 1f;
		[SerializeField] Color m_Color = new Color(1f, 1f, 1f, 1f);
		[SerializeField] TextAnchor m_Anchor;

		public string text { get => m_Text; set => m_Text = value; }
		public Font font { get => m_Font; set => m_Font = value; }
		public int fontSize { get => m_FontSize; set => m_FontSize = value; }
		public FontStyle fontStyle { get => m_FontStyle; set => m_FontStyle = value; }
		public float characterSize { get => m_CharacterSize; set => m_CharacterSize = value; }
		public Color color { get => m_Color; set => m_Color = value; }
		public TextAnchor anchor { get => m_Anchor; set => m_Anchor = value; }
	}
}
