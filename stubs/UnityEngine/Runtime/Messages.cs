// Engine stand-in: calls a script's message method (Awake, Update, ...) by name, as the engine
// does: private or public, declared on the class or a base class, the most derived one wins. An
// exception from a message is logged, not thrown, and the loop goes on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string, bool), MethodInfo> _cache = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, bool withArg)
		{
			lock (_cache)
			{
				if (_cache.TryGetValue((type, name, withArg), out var found))
					return found;
				for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
				{
					foreach (var m in t.GetMethods(Flags))
					{
						if (m.Name != name || m.IsGenericMethodDefinition)
							continue;
						int n = m.GetParameters().Length;
						if (n == 0 || (withArg && n == 1))
						{
							found = m;
							if (n == 1 || !withArg)
								break;
						}
					}
					if (found != null)
						break;
				}
				_cache[(type, name, withArg)] = found;
				return found;
			}
		}

		/// <summary>Calls the method if the object has it; returns what it returned.</summary>
		internal static object Send(object target, string name, object arg)
		{
			var m = Find(target.GetType(), name, arg != null);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}
	}
}
