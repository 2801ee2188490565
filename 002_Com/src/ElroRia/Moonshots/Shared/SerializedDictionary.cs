using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// A lookup serialized as a list of pairs; the dictionary is built from the list on first use.
	/// </summary>
	[Serializable]
	public class SerializedDictionary<TPair, TKey, TValue> where TPair : SerializedKeyValuePair<TKey, TValue>
	{
		[SerializeField]
		private List<TPair> _entries = new List<TPair>();

		private Dictionary<TKey, TValue> _dictionary;

		/// <summary>
		/// Throws KeyNotFoundException for a key without an entry.
		/// </summary>
		public TValue this[TKey key]
		{
			get
			{
				if (_dictionary == null)
				{
					_dictionary = new Dictionary<TKey, TValue>();
					for (int i = 0; i < _entries.Count; i++)
					{
						_dictionary[_entries[i].Key] = _entries[i].Value;
					}
				}

				return _dictionary[key];
			}
		}
	}
}
