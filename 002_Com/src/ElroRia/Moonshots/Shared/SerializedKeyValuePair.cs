using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// A key and a value as the engine serializes them; subclassed with fixed types so the
	/// inspector can show it.
	/// </summary>
	[Serializable]
	public class SerializedKeyValuePair<TKey, TValue> : ISerializedKeyValuePair<TKey, TValue>
	{
		[SerializeField]
		private TKey _key;

		[SerializeField]
		private TValue _value;

		public TKey Key
		{
			get { return _key; }
		}

		public TValue Value
		{
			get { return _value; }
		}
	}
}
