/*
 * List helpers for copying into a list of a base type, checking for empty, reading the first and
 * last items, and adding items only when the list does not already hold them.
 */
namespace ElroRia.Moonshots.Shared
{
	using System.Collections.Generic;

	public static class ListExtensions
	{
		public static List<T2> CastToBase<T, T2>(this List<T> list) where T : T2
		{
			var result = new List<T2>();

			for (int i = 0; i < list.Count; i++)
			{
				result.Add((T2)(object)list[i]);
			}

			return result;
		}

		public static bool Empty<T>(this List<T> list)
		{
			return list.Count == 0;
		}

		public static T Last<T>(this List<T> list)
		{
			// On an empty list this index is -1, and the indexer throws.
			var lastIndex = list.Count - 1;
			var result = list[lastIndex];

			return result;
		}

		public static T First<T>(this List<T> list)
		{
			var result = list[0];

			return result;
		}

		/// <summary>
		/// Returns false if any value was already present or repeated within values, yet every new
		/// value is still added; [a, a] into an empty list adds one a and returns false.
		/// </summary>
		public static bool AddRangeDistinct<T>(this IList<T> list,  IList<T> values)
		{
			var result = true;
			var count = values.Count;

			for (var i = 0; i < count; i++)
			{
				if (!list.AddDistinct(values[i]))
				{
					result = false;
				}
			}

			return result;
		}

		public static bool AddDistinct<T>(this IList<T> list, T value)
		{
			// Contains uses the list's own equality and scans it on each call.
			if (list.Contains(value))
			{
				return false;
			}

			list.Add(value);

			return true;
		}
	}
}
