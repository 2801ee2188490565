/*
 * Copies any ICollection into a new list or array sized from its Count.
 */
namespace ElroRia.Moonshots.Shared
{
	using System.Collections.Generic;

    public static class IEnumerableExtensions
    {
		
		public static List<TSource> ToList<TSource>(this ICollection<TSource> source)
		{
			// Preallocating the capacity from Count avoids regrowth while the items are added.
			var resultEnumerable = new List<TSource>(source.Count);

			foreach (var newValue in source)
			{
				resultEnumerable.Add(newValue);
			}

			return resultEnumerable;
		}

		public static TSource[] ToArray<TSource>(this ICollection<TSource> source)
		{
			var resultArray = new TSource[source.Count];
			source.CopyTo(resultArray, 0);

			return resultArray;
		}
    }
}
