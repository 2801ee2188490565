// Engine stand-in: MonoBehaviour.Invoke: a method called by name after a delay on the frame clock.
using System.Collections.Generic;

namespace UnityEngine
{
	static class Invokes
	{
		class Entry
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Due;
		}

		static readonly List<Entry> _entries = new List<Entry>();

		/// <summary>
		/// Unity logs an error for a method it can't find; here nothing checks, and Messages.Send
		/// skips it.
		/// </summary>
		internal static void Add(MonoBehaviour owner, string method, float delay)
		{
			_entries.Add(new Entry { Owner = owner, Method = method, Due = Time.time + delay });
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			_entries.RemoveAll(e => e.Owner == owner && (method == null || e.Method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return _entries.Exists(e => e.Owner == owner && (method == null || e.Method == method));
		}

		internal static void Clear() => _entries.Clear();

		internal static void RunDue()
		{
			foreach (var e in _entries.ToArray())
			{
				if (e.Due > Time.time || !_entries.Contains(e))
					continue;
				_entries.Remove(e);
				if (e.Owner != null && !e.Owner._destroyed)
					Messages.Send(e.Owner, e.Method, null);
			}
		}
	}
}
