using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	public static class VectorExtensions
	{
		/// <summary>
		/// The x and y of the vector; z is dropped.
		/// </summary>
		public static Vector2 ToVector2(this Vector3 vector)
		{
			return new Vector2(vector.x, vector.y);
		}
	}
}
