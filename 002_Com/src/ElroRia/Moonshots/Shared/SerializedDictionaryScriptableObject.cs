/*
 * Wraps a pair-list SerializedDictionary in an asset and passes lookups through, so a key without
 * an entry throws KeyNotFoundException.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// An asset that holds a SerializedDictionary.
	/// </summary>
	public class SerializedDictionaryScriptableObject<TPair, TKey, TValue> : ScriptableObject where TPair : SerializedKeyValuePair<TKey, TValue>
	{
		[SerializeField]
		private SerializedDictionary<TPair, TKey, TValue> _dictionary = new SerializedDictionary<TPair, TKey, TValue>();

		public TValue this[TKey key]
		{
			get { return _dictionary[key]; }
		}
	}
}
