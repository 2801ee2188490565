/*
 * Holds the registered systems and runs their two-phase start: every system gets AwakeSystem
 * before any gets PostAwakeSystem. A system added later gets whichever phases have already run.
 */
using System;
using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
	public class SystemsController
	{
		bool _awaken;
		bool _postAwaken;
		private Dictionary<Type, object> _systemsCache = new Dictionary<Type, object>();
		private List<ISystem> _allSystems = new List<ISystem>();

		public void AwakeSystems()
		{
			for (int i = 0; i < _allSystems.Count; i++)
			{
				_allSystems[i].AwakeSystem();
			}
			_awaken = true;

			for (int i = 0; i < _allSystems.Count; i++)
			{
				_allSystems[i].PostAwakeSystem();
			}
			_postAwaken = true;
		}

		public void AddSystem(ISystem newSystem)
		{
			_allSystems.Add(newSystem);

			if (_awaken)
			{
				newSystem.AwakeSystem();
			}

			if (_postAwaken)
			{
				newSystem.PostAwakeSystem();
			}
		}

		/// <summary>
		/// Returns the first registered system assignable to T and caches it per T. A miss is not
		/// cached, so a match added later can still be found, but once an answer is cached, a later
		/// match does not replace it until Clear.
		/// </summary>
		public T GetSystem<T>() where T : class
		{
			object value;
			var systemType = typeof(T);
			if (_systemsCache.TryGetValue(systemType, out value))
			{
				return (T)value;
			}

			for (int i = 0; i < _allSystems.Count; i++)
			{
				var item = _allSystems[i] as T;
				if (item != null)
				{
					_systemsCache[systemType] = item;
					return item;
				}
			}

			return null;
		}

		public void Clear()
		{
			_systemsCache.Clear();
			_allSystems.Clear();
		}
	}
}
