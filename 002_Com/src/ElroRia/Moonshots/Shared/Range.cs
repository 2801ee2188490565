using System;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// A closed interval between a minimum and a maximum.
	/// </summary>
	public class Range<T> where T : IComparable<T>
	{
		private readonly T _minimum;
		private readonly T _maximum;

		public Range(T minimum, T maximum)
		{
			_minimum = minimum;
			_maximum = maximum;
		}

		/// <summary>
		/// Both ends count as inside.
		/// </summary>
		public bool ContainsValue(T value)
		{
			return _minimum.CompareTo(value) <= 0 && value.CompareTo(_maximum) <= 0;
		}
	}
}
