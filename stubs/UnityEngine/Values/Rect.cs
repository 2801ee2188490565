// Engine stand-in: UnityEngine.Rect (written from the project's callers; x/y is the min corner).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Rect : IEquatable<Rect>
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

		public static Rect zero => new Rect(0f, 0f, 0f, 0f);

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) =>
			new Rect(xmin, ymin, xmax - xmin, ymax - ymin);

		public Vector2 position
		{
			get => new Vector2(x, y);
			set { x = value.x; y = value.y; }
		}

		public Vector2 size
		{
			get => new Vector2(width, height);
			set { width = value.x; height = value.y; }
		}

		public Vector2 center
		{
			get => new Vector2(x + width / 2f, y + height / 2f);
			set { x = value.x - width / 2f; y = value.y - height / 2f; }
		}

		public Vector2 min { get => new Vector2(xMin, yMin); set { xMin = value.x; yMin = value.y; } }
		public Vector2 max { get => new Vector2(xMax, yMax); set { xMax = value.x; yMax = value.y; } }

		// Setting a min edge keeps the opposite edge where it is.
		public float xMin { get => x; set { float old = xMax; x = value; width = old - x; } }
		public float yMin { get => y; set { float old = yMax; y = value; height = old - y; } }
		public float xMax { get => x + width; set => width = value - x; }
		public float yMax { get => y + height; set => height = value - y; }

		public bool Contains(Vector2 point) =>
			point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;

		public bool Contains(Vector3 point) => Contains((Vector2)point);

		public bool Overlaps(Rect other) =>
			other.xMax > xMin && other.xMin < xMax && other.yMax > yMin && other.yMin < yMax;

		/// <summary>
		/// This goes through Equals, so NaN fields count as equal here, unlike Unity, whose ==
		/// compares each field with == and is false for NaN.
		/// </summary>
		public static bool operator ==(Rect a, Rect b) => a.Equals(b);
		public static bool operator !=(Rect a, Rect b) => !a.Equals(b);

		public bool Equals(Rect other) =>
			x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height);
		public override bool Equals(object other) => other is Rect r && Equals(r);
		/// <summary>
		/// HashCode.Combine is seeded per process, so this hash changes between runs, unlike
		/// Unity's fixed formula.
		/// </summary>
		public override int GetHashCode() => HashCode.Combine(x, y, width, height);
		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}
}
