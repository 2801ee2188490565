using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// An asset that names a GameEvent type, so listeners and senders can be set up in data.
	/// </summary>
	[CreateAssetMenu(menuName = ("ScriptableObjects/ScriptableTypes/ScriptableGameEventType"))]
	public class ScriptableGameEventType : ScriptableObject, IValidateAssetCallbackReceiver, IHasSerializedType
	{
		[SerializeField]
		[TypeAttribute(typeof(GameEvent))]
		private string _gameEventType;

		/// <summary>
		/// Null when the stored name does not resolve.
		/// </summary>
		public Type GetEventType()
		{
			return _gameEventType == null ? null : Type.GetType(_gameEventType);
		}

		public Type GetSerializedType()
		{
			return GetEventType();
		}

		public bool IsAssetValid()
		{
			return GetEventType() != null;
		}
	}
}
