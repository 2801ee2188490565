/*
 * Compares two arrays element by element with the element type's default equality comparer. Two
 * null references count as equal; one null does not.
 */
namespace ElroRia.Moonshots.Shared
{
	using System;
	using System.Collections.Generic;

	public static class ArrayExtensions
	{
		public static bool ArrayEquals<T>(this T[] a1, T[] a2)
		{
			// The same reference, including both null, is equal without reading the contents.
			if (ReferenceEquals(a1, a2))
			{
				return true;
			}

			if (a1 == null || a2 == null)
			{
				return false;
			}

			if (a1.Length != a2.Length)
			{
				return false;
			}

			var c = EqualityComparer<T>.Default;

			for (var i = 0; i < a1.Length; i++)
			{
				var left = a1[i];
				var right = a2[i];

				var wrongComparison = !c.Equals(left, right);

				if (wrongComparison)
				{
					return false;
				}
			}

			return true;
		}
	}
}
