// Engine stand-in: UnityEngine.Events: UnityAction delegates and UnityEvent listener lists
// (listeners added from code; persistent listeners of scene files do not exist here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] internal readonly List<Delegate> _listeners = new List<Delegate>();

		internal void Add(Delegate d)
		{
			if (d != null)
				_listeners.Add(d);
		}

		internal void Remove(Delegate d)
		{
			// Only the last matching entry is removed, so a listener added twice still runs once
			// after one removal; Unity's RemoveListener drops every entry with that target and
			// method.
			int i = _listeners.LastIndexOf(d);
			if (i >= 0)
				_listeners.RemoveAt(i);
		}

		public void RemoveAllListeners() => _listeners.Clear();

		public int GetPersistentEventCount() => 0;

		internal Delegate[] Snapshot() => _listeners.ToArray();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);
		public void RemoveListener(UnityAction call) => Remove(call);

		public void Invoke()
		{
			foreach (UnityAction d in Snapshot())
				d();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void RemoveListener(UnityAction<T0> call) => Remove(call);

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> d in Snapshot())
				d(arg0);
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) => Add(call);
		public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);

		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (UnityAction<T0, T1> d in Snapshot())
				d(arg0, arg1);
		}
	}
}
