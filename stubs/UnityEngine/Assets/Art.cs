// Engine stand-in: art assets. There is no renderer or audio output, so these are placeholders
// that hold the values set on them (a texture keeps its pixels so reads see the writes).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	public sealed class Texture2D : Texture
	{
		internal Color[] _pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			format = textureFormat;
			_pixels = new Color[width * height];
		}

		internal Texture2D() : this(0, 0) { }

		public TextureFormat format { get; private set; }

		public Color GetPixel(int x, int y)
		{
			if (width == 0 || height == 0)
				return new Color(0f, 0f, 0f, 0f);
			// Coordinates outside the texture are always clamped to the edge here, whatever the
			// wrap mode, while Unity repeats or clamps them by wrapMode (Repeat by default).
			x = x < 0 ? 0 : x >= width ? width - 1 : x;
			y = y < 0 ? 0 : y >= height ? height - 1 : y;
			return _pixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				_pixels[y * width + x] = color;
		}

		/// <summary>
		/// Does nothing in this stub, since SetPixel already writes the readable pixels; in Unity,
		/// Apply uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }

		public void Apply(bool updateMipmaps) { }

		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			// Every pixel is reset to transparent black here, while Unity leaves the pixels
			// undefined after a resize.
			_pixels = new Color[width * height];
			return true;
		}

		/// <summary>Reads from the screen or render target: there is none, so the area reads as black.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 1f));
		}

	}

	public static class ImageConversion
	{
		/// <summary>A PNG-sized byte dump of the texture's pixels (there is no image codec here).</summary>
		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			var bytes = new List<byte>();
			foreach (var c in tex._pixels)
			{
				Color32 c32 = c;
				bytes.Add(c32.r); bytes.Add(c32.g); bytes.Add(c32.b); bytes.Add(c32.a);
			}
			return bytes.ToArray();
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		public int depth { get; set; }

		public static RenderTexture active { get; set; }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
			=> new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();

		/// <summary>
		/// Always returns a new shader with that name, even when no such shader exists; Unity
		/// returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };

		public static int PropertyToID(string name)
		{
			lock (_ids)
			{
				if (!_ids.TryGetValue(name, out int id))
					_ids[name] = id = _ids.Count + 1;
				return id;
			}
		}
	}

	public class Material : Object
	{
		readonly Dictionary<int, object> _values = new Dictionary<int, object>();

		public Material(Shader shader) => this.shader = shader;

		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			foreach (var kv in source._values)
				_values[kv.Key] = kv.Value;
			name = source.name;
		}

		internal Material() { }

		public Shader shader { get; set; }
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);

		public void SetFloat(string name, float value) => _values[Shader.PropertyToID(name)] = value;
		public void SetFloat(int nameID, float value) => _values[nameID] = value;
		public void SetInt(string name, int value) => _values[Shader.PropertyToID(name)] = (float)value;
		public void SetInt(int nameID, int value) => _values[nameID] = (float)value;
		public void SetVector(string name, Vector4 value) => _values[Shader.PropertyToID(name)] = value;
		public void SetVector(int nameID, Vector4 value) => _values[nameID] = value;
	}

	public struct CharacterInfo
	{
		public int index;
		public int advance;
		public int size;
		public FontStyle style;
	}

	public sealed class Font : Object
	{
		/// <summary>No glyphs are rendered: every character advances by about half the font size.</summary>
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
		{
			// Always succeeds here, with a size of 0 taken as 14, so the advance is 7; Unity
			// returns false for a character not yet requested into the font texture.
			info = new CharacterInfo { index = ch, size = size, style = style, advance = (size > 0 ? size : 14) / 2 };
			return true;
		}

		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) => GetCharacterInfo(ch, out info, size, FontStyle.Normal);

		public bool GetCharacterInfo(char ch, out CharacterInfo info) => GetCharacterInfo(ch, out info, 0, FontStyle.Normal);
	}

	public sealed class Mesh : Object
	{
		/// <summary>
		/// These getters return the stored arrays themselves, so editing one changes the mesh at
		/// once; Unity returns copies that must be assigned back.
		/// </summary>
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
	}

	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
		public AudioClipLoadType loadType { get; internal set; } = AudioClipLoadType.DecompressOnLoad;
	}

	public sealed class TextAsset : Object
	{
		readonly byte[] _bytes;

		public TextAsset() : this("") { }

		public TextAsset(string text) => _bytes = System.Text.Encoding.UTF8.GetBytes(text ?? "");

		internal TextAsset(byte[] bytes) => _bytes = bytes;

		public string text => System.Text.Encoding.UTF8.GetString(_bytes);

		public byte[] bytes => _bytes;

		public override string ToString() => text;
	}
}
