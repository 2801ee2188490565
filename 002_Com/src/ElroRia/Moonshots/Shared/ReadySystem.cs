using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// Objects announce here that they are ready (by their type), and others wait for them: an
	/// OnReady callback is called for the ready object at once and for each one added later, until
	/// it is removed.
	/// </summary>
	public class ReadySystem : MonoBehaviour, ISystem
	{
		private readonly Dictionary<Type, object> _ready = new Dictionary<Type, object>();
		private readonly Dictionary<Type, List<Delegate>> _callbacks = new Dictionary<Type, List<Delegate>>();

		public void AwakeSystem()
		{
		}

		public void PostAwakeSystem()
		{
		}

		public void AddReady<T>(T readyObject)
		{
			_ready[typeof(T)] = readyObject;

			List<Delegate> callbacks;
			if (_callbacks.TryGetValue(typeof(T), out callbacks))
			{
				foreach (Action<T> callback in callbacks.ToArray())
				{
					callback(readyObject);
				}
			}
		}

		public void RemoveReady<T>(T readyObject)
		{
			object current;
			if (_ready.TryGetValue(typeof(T), out current) && ReferenceEquals(current, readyObject))
			{
				_ready.Remove(typeof(T));
			}
		}

		public void OnReady<T>(Action<T> callback)
		{
			List<Delegate> callbacks;
			if (!_callbacks.TryGetValue(typeof(T), out callbacks))
			{
				callbacks = new List<Delegate>();
				_callbacks.Add(typeof(T), callbacks);
			}
			callbacks.Add(callback);

			object readyObject;
			if (_ready.TryGetValue(typeof(T), out readyObject))
			{
				callback((T)readyObject);
			}
		}

		public void RemoveOnReady<T>(Action<T> callback)
		{
			List<Delegate> callbacks;
			if (_callbacks.TryGetValue(typeof(T), out callbacks))
			{
				callbacks.Remove(callback);
			}
		}
	}
}
