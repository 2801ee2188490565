using System;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// The actions that run every frame, every fixed step or at the end of every frame. The
	/// UpdatesSystem runs them from the engine's loop; an action added while they run starts on the
	/// next round, one removed while they run is skipped. An action whose context object has been
	/// destroyed is dropped.
	/// </summary>
	public static class UpdatesManager
	{
		private class Entry
		{
			public Action Action;
			public UnityEngine.Object Context;
			public bool Removed;
		}

		private static readonly List<Entry> Updates = new List<Entry>();
		private static readonly List<Entry> FixedUpdates = new List<Entry>();
		private static readonly List<Entry> LateUpdates = new List<Entry>();

		public static void AddUpdate(Action action, UnityEngine.Object context = null)
		{
			Updates.Add(new Entry { Action = action, Context = context });
		}

		public static void RemoveUpdate(Action action)
		{
			Remove(Updates, action);
		}

		public static void AddFixedUpdate(Action action, UnityEngine.Object context = null)
		{
			FixedUpdates.Add(new Entry { Action = action, Context = context });
		}

		public static void RemoveFixedUpdate(Action action)
		{
			Remove(FixedUpdates, action);
		}

		public static void AddLateUpdate(Action action, UnityEngine.Object context = null)
		{
			LateUpdates.Add(new Entry { Action = action, Context = context });
		}

		public static void RemoveLateUpdate(Action action)
		{
			Remove(LateUpdates, action);
		}

		public static void RunUpdates()
		{
			Run(Updates);
		}

		public static void RunFixedUpdates()
		{
			Run(FixedUpdates);
		}

		public static void RunLateUpdates()
		{
			Run(LateUpdates);
		}

		private static void Remove(List<Entry> entries, Action action)
		{
			for (int i = 0; i < entries.Count; i++)
			{
				if (Equals(entries[i].Action, action))
				{
					entries[i].Removed = true;
					entries.RemoveAt(i);
					return;
				}
			}
		}

		private static void Run(List<Entry> entries)
		{
			var current = entries.ToArray();
			for (int i = 0; i < current.Length; i++)
			{
				var entry = current[i];
				if (entry.Removed)
				{
					continue;
				}

				if (!ReferenceEquals(entry.Context, null) && entry.Context == null)
				{
					entry.Removed = true;
					entries.Remove(entry);
					continue;
				}

				entry.Action();
			}
		}
	}
}
