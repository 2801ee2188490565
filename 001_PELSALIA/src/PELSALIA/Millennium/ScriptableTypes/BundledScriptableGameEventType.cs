/*
 * An asset holding an ordered array of event-type assets. GetEventTypes maps each element to its
 * Type in the same order and length, and returns a new empty array when the field is unset.
 */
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

		public Type[] GetEventTypes()
		{
			if (_bundledGameEventTypes == null)
			{
				return new Type[0];
			}
			Type[] eventTypes = new Type[_bundledGameEventTypes.Length];
			for (int i = 0; i < _bundledGameEventTypes.Length; i++)
			{
				eventTypes[i] = _bundledGameEventTypes[i].GetEventType();
			}
			return eventTypes;
		}

		/// <summary>
		/// Only this method checks for null slots; GetEventTypes calls GetEventType on each element
		/// without checking.
		/// </summary>
		public bool IsAssetValid()
		{
			// Validity requires that the array is serialized and every slot resolves to an event type.
			if (_bundledGameEventTypes == null)
			{
				return false;
			}
			for (int i = 0; i < _bundledGameEventTypes.Length; i++)
			{
				if (_bundledGameEventTypes[i] == null || _bundledGameEventTypes[i].GetEventType() == null)
				{
					return false;
				}
			}
			return true;
		}
	}
}
