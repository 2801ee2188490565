using System;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.ScriptableTypes
{
    [CreateAssetMenu(menuName = ("ScriptableObjects/ScriptableTypes/BundledScriptableGameEventType"))]
	public class BundledScriptableGameEventType : ScriptableObject, IValidateAssetCallbackReceiver
	{
		[SerializeField]
		private ScriptableGameEventType[] _bundledGameEventTypes;

		/// <summary>
		/// Returns an empty array rather than null when nothing is serialized.
		/// </summary>
		public Type[] GetEventTypes()
		{
			if (_bundledGameEventTypes == null)
			{
				return new Type[0];
			}
			Type[] array = new Type[_bundledGameEventTypes.Length];
			for (int i = 0; i < _bundledGameEventTypes.Length; i++)
			{
				array[i] = _bundledGameEventTypes[i].GetEventType();
			}
			return array;
		}

		public bool IsAssetValid()
		{
			// The length check only repeats the array size, so validity here only requires that
			// the array is serialized.
			return _bundledGameEventTypes != null && GetEventTypes().Length == _bundledGameEventTypes.Length;
		}
	}
}
